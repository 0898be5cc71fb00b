using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Log;
using Xunit;
using NotesLogic = Koioto.Logic.Player.NotesLogic;
using SE = Koioto.Support.FileReader.SENotes;

namespace Koioto.Tests;

/// <summary>
/// The rules of play: judging, picking the note a key hits, combo and scores, per-player settings, SE notes,
/// auto play's roll hits.
/// </summary>
public class PlayRuleTests
{
    [Theory]
    [InlineData(25000, false, Judge.Perfect)]
    [InlineData(-25001, false, Judge.Good)]
    [InlineData(75000, false, Judge.Good)]
    [InlineData(-75001, false, Judge.Excellent)]
    [InlineData(108000, false, Judge.Excellent)]
    [InlineData(108001, false, Judge.Miss)]
    [InlineData(-108001, false, Judge.Null)]
    [InlineData(-100000, true, Judge.Perfect)]
    public void JudgesByDistanceFromTheNote(long diff, bool auto, Judge expected)
    {
        var chip = new Chip { Time = 1000000 };
        Assert.Equal(expected, NotesLogic.JudgeThenSetDiffTime(chip, 1000000 + diff, auto));
        Assert.Equal((expected, diff), (chip.Judge, chip.DiffTime));
    }

    [Theory]
    [InlineData(1030000, true, false, 1000000)] // the nearer Ka is not a Don key's note
    [InlineData(1030000, false, false, 1040000)]
    [InlineData(1080000, true, false, 1100000)] // a big Don counts for the Don key
    [InlineData(1030000, true, true, 1100000)]  // a hit note is passed over
    [InlineData(1450000, true, false, -1)]      // the last Don is already missed
    public void PicksTheNearestUnhitNoteOfTheKey(long time, bool isDon, bool firstHit, long expected)
    {
        var chips = new List<Chip>
        {
            new() { Time = 900000, ChipType = Chips.BarLine },
            new() { Time = 1000000, NoteType = Notes.Don, IsHitted = firstHit },
            new() { Time = 1040000, NoteType = Notes.Ka },
            new() { Time = 1100000, NoteType = Notes.DonBig },
            new() { Time = 1300000, NoteType = Notes.Don },
        };
        // The index Playing starts from: the first note at or after the time, else the last chip.
        var index = chips.FindIndex(c => c.IsNote && c.Time >= time);
        var chip = NotesLogic.GetChipShouldJudgeFromTime(chips, time, index < 0 ? chips.Count - 1 : index, isDon);
        Assert.Equal(expected, chip?.Time ?? -1);
    }

    [Fact]
    public void ComboBreaksBelowGoodAndScoresAddUpOverSections()
    {
        Assert.True(Judge.Perfect < Judge.Good && Judge.Good < Judge.Excellent && Judge.Excellent < Judge.Miss && Judge.Miss < Judge.Null);
        var log = new PlayLog(2);
        foreach (var (section, judge) in new[] { (0, Judge.Perfect), (0, Judge.Good), (0, Judge.Excellent), (0, Judge.Perfect), (1, Judge.Perfect), (1, Judge.Miss), (1, Judge.Good) })
        {
            // As Playing.ProcessCombo does.
            if (judge.IsComboContinuable()) { log.ComboLogs[section].AddCombo(); log.Combo.AddCombo(); }
            else { log.ComboLogs[section].Reset(); log.Combo.Reset(); }
            log.ScoreLogs[section].AddMainScore(judge);
            log.JudgeLogs[section].AddJudge(new Chip { Judge = judge });
        }
        log.ScoreLogs[1].AddSubScore();
        log.ScoreLogs[1].AddSubScore();
        Assert.Equal((1L, 2L, 2L), (log.Combo.NowCombo, log.Combo.MaxCombo, log.ComboLogs[0].MaxCombo));
        Assert.Equal((1L, 1L), (log.ComboLogs[1].NowCombo, log.ComboLogs[1].MaxCombo));
        Assert.Equal((2500L, 1500L, 200L), (log.ScoreLogs[0].MainScore, log.ScoreLogs[1].MainScore, log.ScoreLogs[1].SubScore));
        Assert.Equal((4000L, 200L), (log.TotalMainScore, log.TotalSubScore));
        Assert.Equal((2, 1, 0, 1), (log.JudgeLogs[0][Judge.Perfect], log.JudgeLogs[0][Judge.Excellent], log.JudgeLogs[0][Judge.Miss], log.JudgeLogs[1][Judge.Miss]));
    }

    [Theory]
    [InlineData(1, 1, 10)] // one player: Single even where Multiple has the entry
    [InlineData(2, 1, 2)]
    [InlineData(3, 2, 10)] // Multiple lacks the player: Single stands in
    public void GetPlayerPicksSingleOrMultiple(int players, int player, int expected)
    {
        var old = Bridge.Settings;
        void Init(Settings settings) => Bridge.Init(typeof(Koioto).Assembly, settings, Bridge.CommonAssets, Bridge.SystemSound, Bridge.NotificationManager, Bridge.SoundManager);
        Init(new Settings { Player = players });
        try
        {
            Assert.Equal(expected, new Player<int> { Single = 10, Multiple = [1, 2] }.GetPlayer(player));
        }
        finally
        {
            Init(old);
        }
    }

    [Theory]
    [InlineData(Notes.DonBig, 2000000, SE.DonBig)]
    [InlineData(Notes.KaBigHand, 2000000, SE.KaBigHand)]
    [InlineData(Notes.Balloon, 2000000, SE.BalloonHit)]
    [InlineData(Notes.Ka, 2000000, SE.LowKa)]   // half a measure to each neighbour
    [InlineData(Notes.Don, 62500, SE.HighDon)]  // a 32nd note to the next, far from the previous
    public void SENoteFollowsTheKindAndTheGaps(Notes note, long next, SE expected)
    {
        // BPM 120, 4/4: a measure lasts 2 s.
        var chips = new[] { (0L, Notes.Don), (2000000, note), (2000000 + next, Notes.Don), (8000000, Notes.Don) }
            .Select(c => new Chip { Time = c.Item1, NoteType = c.Item2, BPM = 120 }).ToList();
        Logic.Player.SENotes.CalcSENotes(new Playable { Sections = [chips] });
        Assert.Equal(expected, chips[1].SENote);
    }

    [Fact]
    public void AutoRollCounterLoopsWhereverATickLands()
    {
        // Playing.RollCounter as InPlayerSongs makes it; each tick here lands right on its End.
        var counter = new Amaoto.Counter(0, 1000000 / 15, 1, true);
        counter.Start();
        for (var i = 0; i < 100; i++)
        {
            counter.Value = counter.End;
            counter.Tick();
            Assert.Equal(Amaoto.TimerState.Running, counter.State);
        }
    }
}
