/*
 * Runs the per-frame note handling for each player. Auto play hits notes whose time has come.
 * Manual play reads four taiko inputs (two don, then two ka) and either feeds an active roll or
 * judges the nearest chip. ProcessOverNotes settles chips that have passed their judge window. All
 * paths read the current section's chips and the shared section counter from Player, send hits
 * through ProcessCombo or ProcessRoll, and notify overlay plugins. The three static arrays are
 * indexed by player and must be allocated for Settings.Player entries before any of these methods
 * run.
 */
using System;
using Amaoto;
using Koioto.Plugin;
using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Log;
using System.Collections.Generic;
using static DxLibDLL.DX;
using Notes = Koioto.Support.FileReader.Notes;
using static Koioto.Support.Extensions;
using static Koioto.Support.Util;

namespace Koioto.Logic.Player;

using static SystemSound;
using static global::Koioto.Koioto;

public static class Playing
{
	/// <summary>
	/// Per player, the chip index from which ProcessOverNotes and GetIndexNearestChip start
	/// scanning, so chips already past their window are not rescanned.
	/// </summary>
	internal static int[] ProcessedChip;
	/// <summary>
	/// Per-player counters ticked during auto rolls; OnAutoRoll finds the player by comparing the
	/// firing counter against these entries.
	/// </summary>
	internal static Counter[] RollCounter;
	/// <summary>
	/// Per-player hand toggle that FlashTaikoAndLaneThenInverseHnad flips on every call, so auto
	/// hits alternate between the right and left drum keys.
	/// </summary>
	internal static bool[] UsingRightHand;

	public static void AutoPlaying()
	{
		for(int i = 0; i < Settings.Player; i++)
		{
			if(Settings.PlayingOption.GetPlayer(i).AutoPlay)
			{
				int currentSectionPlayer = Player.SectionIndex;
				List<Chip> chipsPlayer = Player.Chips[i].Sections[currentSectionPlayer];
				Counter counterPlayer = Player.Counter[currentSectionPlayer];

				// Chips are walked in list order; the break on a future chip assumes the section's
				// chips are sorted by time.
				for(int j = 0; j < chipsPlayer.Count ; j++)
				{
					Chip chipPlayer = chipsPlayer[j];

					if(chipPlayer.IsHitted)
						continue;

					if(chipPlayer.Time > counterPlayer.Value)
						break;

					// Judges compare by enum order, and a result below Excellent is what counts as
					// a hit here.
					if(!chipPlayer.IsHitted && (chipPlayer.Time <= counterPlayer.Value) && chipPlayer.IsNote && (chipPlayer.NoteType is not Notes.None) && (NotesLogic.JudgeChip(chipPlayer, counterPlayer.Value, true) < Judge.Excellent))
					{
						// Only note types from Don through KaBig are scored, and auto play always
						// adds Perfect main score, whatever the judge.
						if(chipPlayer.NoteType is >= Notes.Don and <= Notes.KaBig)
						{
							NotesLogic.HitNote(chipPlayer, true);
							// Passing the chip's own time as the hit time makes the recorded
							// timing difference come from an exact hit.
							NotesLogic.JudgeThenSetDiffTime(chipPlayer, chipPlayer.Time, true);

							Player.PlayLogs[i].JudgeLogs[currentSectionPlayer].AddJudge(chipPlayer);
							ProcessCombo(i, currentSectionPlayer, chipPlayer);

							Player.PlayLogs[i].ScoreLogs[currentSectionPlayer].AddMainScore(Judge.Perfect);

							foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
								plugin.OnChangedMainScore(Player.PlayLogs[i].TotalMainScore, i);

						}
						if(chipPlayer.NoteType is Notes.Don or Notes.DonBig)
						{
							Don.SetNextPan(Settings.PlayerTaikoSEPanning.GetPlayer(i));
							Don.SetNextSpeed(Settings.PlayerTaikoSESpeed.GetPlayer(i));
							Don.Play(true);
							FlashTaikoAndLaneThenInverseHnad(i, true);
						}
						else if(chipPlayer.NoteType is Notes.Ka or Notes.KaBig)
						{
							Ka.SetNextPan(Settings.PlayerTaikoSEPanning.GetPlayer(i));
							Ka.SetNextSpeed(Settings.PlayerTaikoSESpeed.GetPlayer(i));
							Ka.Play(true);
							FlashTaikoAndLaneThenInverseHnad(i, false);
						}
						foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
							plugin.OnHitNote(chipPlayer, i);
					}

				}
				// The roll counter advances only while a roll chip is active; its events drive
				// OnAutoRoll.
				if(Player.Notes.RollingChip[i] is not null)
					RollCounter[i]?.Tick();
			}
		}
	}

	public static void ManualPlaying()
	{
		for(int i = 0; i < Settings.Player; i++)
		{
			if(!Settings.PlayingOption.GetPlayer(i).AutoPlay)
			{
				int currentSectionPlayer = Player.SectionIndex;
				List<Chip> chips = Player.Chips[i].Sections[currentSectionPlayer];
				Counter counter = Player.Counter[currentSectionPlayer];

				// Entries 0 and 1 are don inputs, 2 and 3 are ka inputs; Item1 says the input
				// fired this frame and Item2 is the key passed to the drum flash.
				var states = GetTaikoKeyState(i);

				for(int j = 0; j < 2; j++)
				{
					if(states[j].Item1)
					{
						Don.SetNextPan(Settings.PlayerTaikoSEPanning.GetPlayer(i));
						Don.SetNextSpeed(Settings.PlayerTaikoSESpeed.GetPlayer(i));
						// The sound plays on every press, but judging is skipped while
						// Player.Scroller is set.
						Don.Play(true);

						if(Player.Scroller is null)
						{
							// An active roll takes the hit, so no regular note is judged while it
							// lasts.
							if(Player.Notes.RollingChip[i] is not null)
							{
								Chip rollChip = Player.Notes.RollingChip[i];
								if(rollChip.NoteType is not Notes.Balloon)
									Player.NoteFly.AddNoteFly(i, rollChip.NoteType.IsBig() ? Notes.DonBig : Notes.Don);
								ProcessRoll(i, currentSectionPlayer);
							}
							else
							{
								// Finds the first note at or after the counter time, and the
								// judgable chip is chosen around that index.
								int nearestChipIndex = GetIndexNearestChip(chips, counter.Value, i);
								Chip? judgableChip = NotesLogic.GetChipShouldJudgeFromTime(chips, counter.Value, nearestChipIndex, true);
								if(judgableChip is not null)
								{
									Judge judge = NotesLogic.JudgeThenSetDiffTime(judgableChip, counter.Value);
									NotesLogic.HitNote(judgableChip, true);

									Player.PlayLogs[i].JudgeLogs[currentSectionPlayer].AddJudge(judgableChip);
									ProcessCombo(i, currentSectionPlayer, judgableChip);
									Player.PlayLogs[i].ScoreLogs[currentSectionPlayer].AddMainScore(judge);

									foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
										plugin.OnHitNote(judgableChip, i);

									foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
										plugin.OnChangedMainScore(Player.PlayLogs[i].TotalMainScore, i);

									// The extra lane flash is shown only for judges below
									// Excellent.
									if(judge < Judge.Excellent)
										Player.LaneFlash.AddHitFlash(i);
								}
							}
						}
					}
				}
				for(int j = 2; j < 4; j++)
				{
					if(states[j].Item1)
					{
						Ka.SetNextPan(Settings.PlayerTaikoSEPanning.GetPlayer(i));
						Ka.SetNextSpeed(Settings.PlayerTaikoSESpeed.GetPlayer(i));
						Ka.Play(true);

						if(Player.Scroller is null)
						{
							if(Player.Notes.RollingChip[i] is not null)
							{
								// Ka presses are ignored for balloons, so only don presses count
								// toward breaking them.
								if(Player.Notes.RollingChip[i].NoteType is not Notes.Balloon)
								{
									Chip rollChip = Player.Notes.RollingChip[i];
									if(rollChip.NoteType is not Notes.Balloon)
										Player.NoteFly.AddNoteFly(i, rollChip.NoteType.IsBig() ? Notes.KaBig : Notes.Ka);
									ProcessRoll(i, currentSectionPlayer);
								}
							}
							else
							{
								int nearestChipIndex = GetIndexNearestChip(chips, counter.Value, i);

								Chip? judgableChip = NotesLogic.GetChipShouldJudgeFromTime(chips, counter.Value, nearestChipIndex, false, false);
								if(judgableChip is not null)
								{
									Judge judge = NotesLogic.JudgeThenSetDiffTime(judgableChip, counter.Value);

									NotesLogic.HitNote(judgableChip, true);

									Player.PlayLogs[i].JudgeLogs[currentSectionPlayer].AddJudge(judgableChip);
									ProcessCombo(i, currentSectionPlayer, judgableChip);
									Player.PlayLogs[i].ScoreLogs[currentSectionPlayer].AddMainScore(judge);

									foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
										plugin.OnHitNote(judgableChip, i);

									foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
										plugin.OnChangedMainScore(Player.PlayLogs[i].TotalMainScore, i);

									if(judge < Judge.Excellent)
										Player.LaneFlash.AddHitFlash(i);
								}
							}
						}
					}
				}
				// Drum and lane flashes follow every fired input, even when judging was skipped; j
				// < 2 marks the don side.
				for(int j = 0; j < 4; j++)
				{
					if(states[j].Item1)
					{
						Player.MiniTaiko.AddFlash(i, states[j].Item2);
						Player.LaneFlash.AddFlash(i, j < 2);
					}
				}
			}
		}
	}

	internal static void OnAutoRoll(object? sender, EventArgs e)
	{
		// The sender is matched by reference against each player's roll counter to find whose roll
		// to advance.
		for(int i = 0 ; i < RollCounter.Length ; i++)
			if((Counter?)sender == RollCounter[i])
				if(Player.Notes.RollingChip[i] is not null)
				{
					Don.SetNextPan(Settings.PlayerTaikoSEPanning.GetPlayer(i));
					Don.SetNextSpeed(Settings.PlayerTaikoSESpeed.GetPlayer(i));
					Don.Play(true);

					FlashTaikoAndLaneThenInverseHnad(i, true);
					Chip rollChip = Player.Notes.RollingChip[i];
					if(rollChip.NoteType is not Notes.Balloon)
						Player.NoteFly.AddNoteFly(i, rollChip.NoteType.IsBig() ? Notes.DonBig : Notes.Don);
					ProcessRoll(i, Player.SectionIndex);
				}
	}
	/// <summary>
	/// Flashes the right or left key of the chosen side, then flips the hand: true gives RightDon,
	/// the next call gives LeftDon.
	/// </summary>
	internal static void FlashTaikoAndLaneThenInverseHnad(int player, bool isDon)
	{
		if(isDon)
		{
			Player.MiniTaiko.AddFlash(player, UsingRightHand[player] ? Settings.PlayingKeys.GetPlayer(player).RightDon : Settings.PlayingKeys.GetPlayer(player).LeftDon);
			Player.LaneFlash.AddFlash(player, true);
		}
		else
		{
			Player.MiniTaiko.AddFlash(player, UsingRightHand[player] ? Settings.PlayingKeys.GetPlayer(player).RightKa : Settings.PlayingKeys.GetPlayer(player).LeftKa);
			Player.LaneFlash.AddFlash(player, false);
		}

		Player.LaneFlash.AddHitFlash(player);

		UsingRightHand[player] = !UsingRightHand[player];
	}
	/// <summary>
	/// Adds one roll and a sub score to the given section. A balloon breaks once RollCount reaches
	/// RollObjective (objective 5: the fifth roll breaks it). It is then cleared from RollingChip,
	/// so later presses judge regular notes again.
	/// </summary>
	internal static void ProcessRoll(int player, int sectionCount)
	{
		Chip rollingChip = Player.Notes.RollingChip[player];

		NotesLogic.RollNote(rollingChip, player);

		foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
			plugin.OnRoll(rollingChip, player);

		Player.PlayLogs[player].ScoreLogs[sectionCount].AddSubScore();

		if(rollingChip.NoteType is Notes.Balloon && rollingChip.RollCount >= rollingChip.RollObjective)
		{
			foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
				plugin.OnBrokeBalloon(rollingChip, player);
			Player.Notes.RollingChip[player] = null;
			Player.NoteFly.AddNoteFly(player, Notes.DonBig);
		}

		foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
			plugin.OnChangedSubScore(Player.PlayLogs[player].TotalSubScore, player);
	}

	public static void ProcessOverNotes()
	{
		for(int i = 0; i < Settings.Player; i++)
		{
			int currentSectionPlayer = Player.SectionIndex;
			List<Chip> chipsPlayer = Player.Chips[i].Sections[currentSectionPlayer];
			Counter counterPlayer = Player.Counter[currentSectionPlayer];
			bool isAuto = Player.IsAutoPlaying[i];

			// Starts from the last settled index and stops at the first chip whose time is not yet
			// strictly past the counter.
			for(int j = ProcessedChip[i] ; j < chipsPlayer.Count ; j++)
			{
				Chip chipPlayer = chipsPlayer[j];

				if(chipPlayer.Time >= counterPlayer.Value)
					break;

				// A judge above Excellent means the chip is outside its window; only then is it
				// settled and the start index moved up.
				if(NotesLogic.JudgeChip(chipPlayer, counterPlayer.Value, isAuto) > Judge.Excellent)
				{
					// Unhit notes from Don through KaBig are judged, break or extend combo, and
					// are logged; later types such as rolls are only skipped past.
					if(chipPlayer.IsNote && !chipPlayer.IsHitted && chipPlayer.NoteType is not Notes.None and <= Notes.KaBig)
					{
						NotesLogic.JudgeThenSetDiffTime(chipPlayer, counterPlayer.Value, isAuto);

						ProcessCombo(i, currentSectionPlayer, chipPlayer);

						Player.PlayLogs[i].JudgeLogs[currentSectionPlayer].AddJudge(chipPlayer);

						NotesLogic.HitNote(chipPlayer);

						foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
							plugin.OnHitNote(chipPlayer, i);
					}
					ProcessedChip[i] = j;
				}
			}
		}
	}

	/// <summary>
	/// A judge that cannot continue the combo resets both the section and total combo; otherwise
	/// both go up by one. Hit, bump and fly effects appear only for continuable judges, and plugins
	/// get the combo after the update.
	/// </summary>
	static void ProcessCombo(int player, int sectionCount, Chip chip)
	{
		Judge judge = chip.Judge;
		PlayLog playLog = Player.PlayLogs[player];

		if(!judge.IsComboContinuable())
		{
			playLog.ComboLogs[sectionCount].Reset();
			playLog.Combo.Reset();
		}
		else
		{
			playLog.ComboLogs[sectionCount].AddCombo();
			playLog.Combo.AddCombo();
		}

		Player.JudgeText.AddJudgeText(player, judge);

		if(judge.IsComboContinuable())
		{
			Player.NoteHit.AddNoteHit(player, judge);
			Player.NoteBump.AddNoteBump(player, chip);
			Player.NoteFly.AddNoteFly(player, chip.NoteType);
		}

		foreach(KoiotoPlugin plugin in OverlayPlugin.Plugins)
			plugin.OnChangedCombo(Player.PlayLogs[player].Combo.NowCombo, player);
	}

	/// <summary>
	/// Starts at ProcessedChip and returns the first note at or after the time, or the last index
	/// if there is none. With notes at 100, 200 and 300 and a time of 150, it returns 1; an empty
	/// list gives -1.
	/// </summary>
	static int GetIndexNearestChip(IReadOnlyList<Chip> chips, long time, int player)
	{
		int returnValue = chips.Count - 1;
		for(int k = ProcessedChip[player]; k < chips.Count; k++)
		{
			Chip chip = chips[k];
			if(chip.Time >= time && chip.IsNote)
			{
				returnValue = k;
				break;
			}
		}

		return returnValue;
	}
}
