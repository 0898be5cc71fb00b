using Koioto.Support.FileReader;
using Notes = Koioto.Support.FileReader.Notes;

namespace Koioto.Logic.Player;

/// <summary>
/// Judges notes by how far from their time they are hit. Times are in microseconds.
/// </summary>
internal static class NotesLogic
{
	const long PerfectRange = 25000;
	const long GoodRange = 75000;
	const long ExcellentRange = 108000;

	/// <summary>
	/// Within PerfectRange of the chip is Perfect, within GoodRange Good, within ExcellentRange
	/// Excellent; further away it is Miss once the chip is past and Null while it is still ahead.
	/// Auto play never hits off time, so in range it is always Perfect.
	/// </summary>
	internal static Judge JudgeChip(Chip chip, long time, bool isAuto)
	{
		long diff = Math.Abs(time - chip.Time);
		if(diff > ExcellentRange)
			return time > chip.Time ? Judge.Miss : Judge.Null;
		if(isAuto || diff <= PerfectRange)
			return Judge.Perfect;
		return diff <= GoodRange ? Judge.Good : Judge.Excellent;
	}

	/// <summary>
	/// Marks the chip as hit; a note that was hit (hide) also leaves the lane, while a missed one
	/// scrolls on.
	/// </summary>
	internal static void HitNote(Chip chip, bool hide = false)
	{
		chip.IsHitted = true;
		if(hide)
			chip.CanShow = false;
	}

	internal static Judge JudgeThenSetDiffTime(Chip chip, long time, bool isAuto = false)
	{
		chip.Judge = JudgeChip(chip, time, isAuto);
		chip.DiffTime = time - chip.Time;
		return chip.Judge;
	}

	/// <summary>
	/// The unhit note nearest to time within the judge range that the key can hit (Don keys Don and
	/// DonBig, Ka keys Ka and KaBig), or null. The search starts at index and goes both ways while
	/// the chips are in range.
	/// </summary>
	internal static Chip? GetChipShouldJudgeFromTime(List<Chip> chips, long time, int index, bool isDon, bool isAuto = false)
	{
		Chip? result = null;
		for(int k = index; k >= 0 && chips[k].Time >= time - ExcellentRange; k--)
			result = Nearer(result, chips[k]);
		for(int k = index + 1; k < chips.Count && chips[k].Time <= time + ExcellentRange; k++)
			result = Nearer(result, chips[k]);
		return result;

		Chip? Nearer(Chip? found, Chip chip) =>
			chip.IsNote && !chip.IsHitted && (isDon ? chip.NoteType is Notes.Don or Notes.DonBig : chip.NoteType is Notes.Ka or Notes.KaBig)
			&& JudgeChip(chip, time, isAuto) <= Judge.Excellent
			&& (found is null || Math.Abs(chip.Time - time) < Math.Abs(found.Time - time)) ? chip : found;
	}

	/// <summary>
	/// Counts one hit of a roll or balloon.
	/// </summary>
	internal static void RollNote(Chip chip, int player)
	{
		chip.RollCount++;
	}
}
