/*
 * Sets each chip's sound note in place across all sections of a playable. Big, hand and balloon
 * notes map directly. Plain don and ka pick a high or low variant from the gaps to the
 * neighbouring notes, measured against the beat length.
 */
using Koioto.Support;
using Koioto.Support.FileReader;
using Notes = Koioto.Support.FileReader.Notes;
using SENoteType = Koioto.Support.FileReader.SENotes;
using static System.Math;

namespace Koioto.Logic.Player;

internal static class SENotes
{
	internal static void CalcSENotes(Playable playable)
	{
		foreach(var sectionChips in playable.Sections)
		{
			for(int i = 0; i < sectionChips.Count; i++)
			{
				Chip chip = sectionChips[i];
				switch(chip.NoteType)
				{
					case Notes.DonBig:
						chip.SENote = SENoteType.DonBig;
						break;

					case Notes.KaBig:
						chip.SENote = SENoteType.KaBig;
						break;

					case Notes.DonBigHand:
						chip.SENote = SENoteType.DonBigHand;
						break;

					case Notes.KaBigHand:
						chip.SENote = SENoteType.KaBigHand;
						break;

					case Notes.Balloon:
						chip.SENote = SENoteType.BalloonHit;
						break;

					case Notes.PotionBalloon:
						chip.SENote = SENoteType.PotionBalloonHit;
						break;
				}

				//noteがDon,Kaである時の処理
				if(chip.IsNote && chip.NoteType <= Notes.Ka)
				{
					double bpm = chip.BPM;
					// Time of one beat in the counter's units (microseconds); at rate 1 and BPM 120,
					// 60/120*1000*1000 gives 500000.
					double beat = chip.Measure.GetRate() * 60 / bpm * 1000 * 1000;
					// A quarter of a beat and a sixteenth of a beat: with a 500000 beat these are
					// 125000 and 31250.
					double next8BeatTime = beat / 4;
					double next32BeatTime = beat / 16;
					Chip? nextNote = Chips.GetNextNote(sectionChips, sectionChips[i], i);
					// With no neighbouring note the gap is 0, so it counts as close on that side.
					long nextTime = (nextNote is null ? sectionChips[i].Time : nextNote.Time) - sectionChips[i].Time;
					Chip? prevNote = Chips.GetPrevNote(sectionChips, sectionChips[i], i);
					long prevTime = sectionChips[i].Time - (prevNote is null ? sectionChips[i].Time : prevNote.Time);
					// If the next note is close, the variant is high when the previous note is
					// very close or no nearer than the next one, and low otherwise. If the next
					// note is far, it is high only when the previous note is very close.
					if(nextTime < (long)next8BeatTime)
					{
						if(prevTime < (long)next32BeatTime)
							chip.SENote = chip.NoteType is Notes.Don ? SENoteType.HighDon : SENoteType.HighKa;
						else if(prevTime < nextTime)
							chip.SENote = chip.NoteType is Notes.Don ? SENoteType.LowDon : SENoteType.LowKa;
						else
							chip.SENote = chip.NoteType is Notes.Don ? SENoteType.HighDon : SENoteType.HighKa;
					}
					else
					{
						if(prevTime < (long)next32BeatTime)
							chip.SENote = chip.NoteType is Notes.Don ? SENoteType.HighDon : SENoteType.HighKa;
						else
							chip.SENote = chip.NoteType is Notes.Don ? SENoteType.LowDon : SENoteType.LowKa;
					}
				}

			}
		}
	}
}
