/*
 * Runs each job through the real game by way of the Game harness. A test prepares the output
 * folder and settings, starts a run, and feeds it one input line per frame. It then waits on the
 * game's static state and checks scenes, settings, judgements, logs or the hooks a plug-in
 * printed. Runs share that folder and the game's statics, so every test calls Game.Prepare before
 * creating its Game, and disposing a Game sends quit and waits for the run to end.
 */
using System.Reflection;
using Amaoto.GUI;
using Koioto.Properties;
using Koioto.Support.FileReader;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Koioto.Tests;

/// <summary>
/// One test for each job the game offers, run through the game as Program starts it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// A full path resolved against the folder that Game.Prepare makes current, because it is
    /// passed as an argument or a drop and compared with Info.FilePath.
    /// </summary>
    private static string ChartPath => Path.GetFullPath(@"Songs/test.tja");

    /// <summary>
    /// Compares whole messages, so callers format the message resource the same way the game does.
    /// </summary>
    private static bool Notified(string message) => Koioto.NotificationManager.Notifications.Any(n => n.Message == message);

    /// <summary>
    /// An overlay counting its OnUpdate and OnDraw calls; not public, so the plug-in loader passes it over.
    /// </summary>
    private class FrameCounter : Plugin.KoiotoPlugin
    {
        /// <summary>
        /// Written on the game's thread and read by the test only after frames have passed.
        /// </summary>
        internal int Updates, Draws;
        public override void OnUpdate() => Updates++;
        public override void OnDraw() => Draws++;
    }

    /// <summary>
    /// Looks the field up on the object's runtime type only, so a private field declared on a base
    /// class is not found.
    /// </summary>
    private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    /// <summary>
    /// Songs/Pack (a folder with Folder.json and the charts 10.tja and 2.tja) beside Songs/test.tja, and a
    /// file that no reader claims.
    /// </summary>
    private static void Pack()
    {
        Directory.CreateDirectory(@"Songs/Pack");
        File.WriteAllText(@"Songs/Pack/Folder.json", "{ \"name\": \"My Pack\" }");
        File.WriteAllText(@"Songs/Pack/10.tja", Game.Chart);
        File.WriteAllText(@"Songs/Pack/2.tja", Game.Chart);
        // An empty file that no reader claims; the tree test expects only the folder and test.tja
        // at the top.
        File.WriteAllText(@"Songs/notes.txt", "");
    }

    [Fact]
    public void StartsToSongSelectAndExits()
    {
        Game.Prepare();
        using (var game = new Game())
        {
            game.UntilScene(() => Koioto.SongSelect);
        }
        // Read after Dispose has sent quit and the run has ended, so the log is complete. Single
        // holds because Prepare deleted the Logs folder.
        var log = File.ReadAllText(Directory.GetFiles("Logs").Single());
        Assert.Contains("Koioto.Scene.SongSelect.SongSelect", log);
        // The farewell must be the last text the run writes.
        Assert.EndsWith("Thank you for playing!", log.Trim());
    }

    [Fact]
    public void ReadsTheSongsFolderAsATree()
    {
        Game.Prepare();
        Pack();
        using var game = new Game();
        game.UntilScene(() => Koioto.SongSelect);
        var songs = Koioto.InSelectSong.Songs;
        // The folder sorts before the chart and takes its title from Folder.json.
        Assert.Equal(["Folder My Pack", "Chart Test Song"], songs.Select(s => $"{s.Type} {s.Info.Title}"));
        // 2.tja before 10.tja is the reverse of plain ordinal order, so the children are ordered
        // by number.
        Assert.Equal(["2.tja", "10.tja"], songs[0].ChildList.Select(s => Path.GetFileName(s.Info.FilePath)));
        // Every child links back to the folder entry itself.
        Assert.All(songs[0].ChildList, s => Assert.Same(songs[0], s.Parent));
    }

    [Fact]
    public void MovesThroughSongSelect()
    {
        Game.Prepare();
        Pack();
        using var game = new Game();
        game.UntilScene(() => Koioto.SongSelect);
        var songs = Koioto.InSelectSong.Songs;
        // Each step presses a key and waits for the cursor; the empty line is a frame with no key.
        // DOWN and UP wrap between the two top entries, RETURN opens the folder at its first
        // chart, and ESCAPE leaves with the folder selected.
        foreach (var (key, song) in new[] { ("", songs[0]), ("DOWN", songs[1]), ("DOWN", songs[0]), ("UP", songs[1]), ("UP", songs[0]), ("RETURN", songs[0].ChildList[0]), ("DOWN", songs[0].ChildList[1]), ("ESCAPE", songs[0]) })
        {
            game.Press(key).Until(() => Koioto.SongSelect.SongItem.Now == song, 5);
        }
    }

    [Fact]
    public void PlayOptionsDialogWritesTheSettings()
    {
        Game.Prepare();
        using var game = new Game();
        // A click at 1880,40, near the top-right corner, opens the play options dialog on song
        // select.
        game.UntilScene(() => Koioto.SongSelect).Press("click 1880 40").Until(() => Koioto.DialogManager.DialogShowing);
        Assert.False(Koioto.Settings.PlayingOption.Single.AutoPlay);
        // The setting changes as soon as the first checkbox is clicked, while the dialog is still
        // open.
        game.Click(Game.DialogParts().OfType<CheckBox>().First()).Until(() => Koioto.Settings.PlayingOption.Single.AutoPlay, 5);
    }

    [Theory]
    [InlineData(1, "RETURN", new[] { Courses.Easy })]
    [InlineData(2, "RETURN,RIGHT,RETURN", new[] { Courses.Easy, Courses.Inner })]
    public void ChoosesACourseAndLaunches(int players, string keys, Courses[] courses)
    {
        // With two players the keys choose a course for each player; RIGHT moves the second to
        // Oni, which the reader maps to Courses.Inner.
        Game.Prepare(settings => settings["player"] = players);
        using var game = new Game();
        game.UntilScene(() => Koioto.SongSelect).Press("RETURN").Until(() => Koioto.DialogManager.DialogShowing);
        Array.ForEach(keys.Split(','), key => game.Press(key));
        game.UntilScene(() => Koioto.Player);
        Assert.Equal(courses, Koioto.NowSongCourse);
        // Chips holds one chart per player.
        Assert.Equal(players, Koioto.Player.Chips.Length);
    }

    [Fact]
    public void LaunchesByArgumentAndByDrop()
    {
        Game.Prepare();
        // A chart path given as argument skips song select and plays the default course, here Oni
        // (Courses.Inner).
        using (var game = new Game(ChartPath))
        {
            game.UntilScene(() => Koioto.Player);
            Assert.Equal(ChartPath, Koioto.NowSong.Info.FilePath);
            Assert.Equal([Courses.Inner], Koioto.NowSongCourse);
        }
        using (var game = new Game())
        {
            game.UntilScene(() => Koioto.SongSelect).Press("drop " + ChartPath)
                .Until(() => Field(Koioto.SceneChanger, "Now") is Scene.SongPrepare.SongPrepare p && Field(p, "SubTitle") != null);
            var prepare = Field(Koioto.SceneChanger, "Now");
            var textures = new[] { "Title", "SubTitle", "Fallback" }.Select(f => (Amaoto.Texture)Field(prepare, f)).Append(((Amaoto.VirtualScreen)Field(prepare, "VirtualScreen")).Texture).ToArray();
            game.UntilScene(() => Koioto.Player);
            Assert.Equal(ChartPath, Koioto.NowSong.Info.FilePath);
            // The title card frees what it made and stops listening to scene changes.
            Assert.All(textures, t => Assert.False(t.IsEnable));
            Assert.Null(Field(Koioto.SceneChanger, "BeginSceneChangeStart"));
        }
    }

    [Fact]
    public void LaunchesTheNearestCourseTheChartHas()
    {
        // Oni asked of a chart with Easy and Normal: the highest course below it.
        Game.Prepare();
        File.WriteAllText(@"Songs/below.tja", Game.Chart.Replace("COURSE:Oni", "COURSE:Normal"));
        // This first case launches by argument.
        using (var game = new Game(Path.GetFullPath(@"Songs/below.tja")))
        {
            game.UntilScene(() => Koioto.Player);
            Assert.Equal([Courses.Normal], Koioto.NowSongCourse);
        }
        // Easy asked of a chart with Oni and Edit: the lowest course above it.
        Game.Prepare(settings => settings["defaultDifficulty"] = "Easy");
        File.WriteAllText(@"Songs/above.tja", Game.Chart.Replace("COURSE:Easy", "COURSE:Edit"));
        // The second case drops the chart on song select, so both launch paths choose the nearest
        // course.
        using (var game = new Game())
        {
            game.UntilScene(() => Koioto.SongSelect).Press("drop " + Path.GetFullPath(@"Songs/above.tja")).UntilScene(() => Koioto.Player);
            // Inner is Oni, the lowest course above Easy in this chart.
            Assert.Equal([Courses.Inner], Koioto.NowSongCourse);
        }
    }

    [Fact]
    public void AutoPlaysAChartToTheResults()
    {
        Game.Prepare(Game.AutoPlay);
        using var game = new Game(ChartPath);
        game.UntilScene(() => Koioto.Result);
        var log = Koioto.Player.PlayLogs.Single();
        // Chips with a RollEnd are rolls and balloons and are judged by hit count, so only the
        // other notes must be Perfect.
        Assert.All(Koioto.Player.Chips[0].Sections.SelectMany(s => s).Where(c => c.IsNote && c.RollEnd == null), c => Assert.Equal(Judge.Perfect, c.Judge));
        Assert.Equal(10000L, log.TotalMainScore);
        // The sub score only has to be positive here.
        Assert.True(log.TotalSubScore > 0);
    }

    [Fact]
    public void JudgesKeys()
    {
        Game.Prepare();
        using var game = new Game(ChartPath);
        // Without AutoPlay there is no autoStart, so SPACE starts the chart.
        game.UntilScene(() => Koioto.Player).Press("SPACE");
        // At BPM 240 in 4/4 a measure lasts 1000000, so 1234 puts its notes at 0, 250000, 500000
        // and 750000.
        var notes = Koioto.Player.Chips[0].Sections[0].Where(c => c.IsNote).ToArray();
        foreach (var (note, key) in new[] { (notes[1], "D"), (notes[2], "F") })
        {
            // Each key is sent once the counter is within 10000 of the note's time. The judgement
            // must come before Excellent in Judge's order.
            game.Until(() => Koioto.Player.Counter[0].Value >= note.Time - 10000, 5).Send(key).Until(() => note.Judge != Judge.Null, 5);
            Assert.True(note.Judge < Judge.Excellent, $"{note.NoteType}: {note.Judge}, {note.DiffTime} us");
        }
        // Note 0 at time 0 passes before any key, and note 3 is never hit, so the two hits make
        // the maximum combo of 2.
        game.Until(() => notes[3].Judge == Judge.Miss, 5);
        Assert.Equal(Judge.Miss, notes[0].Judge);
        Assert.Equal(2L, Koioto.Player.PlayLogs[0].Combo.MaxCombo);
    }

    [Fact]
    public void RollsAndBreaksABalloon()
    {
        // The second argument trusts HookPrinter, so the hooks it prints can be read from Printed.
        Game.Prepare(null, "Example.HookPrinter");
        using var game = new Game(ChartPath);
        game.UntilScene(() => Koioto.Player).Press("SPACE");
        // In the Oni section these are the 5 roll and then the 7 balloon, each ended by an 8.
        var rolls = Koioto.Player.Chips[0].Sections[0].Where(c => c.RollEnd != null).ToArray();
        foreach (var roll in rolls)
        {
            // Sends four F presses 100000 after each start; the empty lines between them are
            // frames without the key, so each F is a new hit.
            game.Until(() => Koioto.Player.Counter[0].Value > roll.Time + 100000, 10).Send("F", "", "F", "", "F", "", "F");
        }
        game.Until(() => game.Printed.Contains("[HookPrinter] OnBrokeBalloon(Balloon"), 10);
        Assert.Equal(4, rolls[0].RollCount);
        // The roll counts all four hits; the balloon stops at 3, its BALLOON:3 count, and breaks.
        Assert.Equal(3, rolls[1].RollCount);
        Assert.Equal(700L, Koioto.Player.PlayLogs[0].TotalSubScore);
    }

    [Fact]
    public void PlaysTwoSections()
    {
        Game.Prepare(Game.AutoPlay, "Example.HookPrinter");
        using var game = new Game(ChartPath);
        // Section 1 is the #NEXTSONG part; under auto play both notes of its 1020 must be judged
        // Perfect.
        game.UntilScene(() => Koioto.Player).Until(() => Koioto.Player.SectionIndex == 1, 15);
        game.Until(() => Koioto.Player.PlayLogs[0].JudgeLogs[1][Judge.Perfect] == 2, 10);
        Assert.Contains("[HookPrinter] OnChangedSection(section 1, player 0, 2 notes)", game.Printed);
    }

    [Fact]
    public void JumpsBetweenMeasures()
    {
        Game.Prepare();
        using var game = new Game(ChartPath);
        game.UntilScene(() => Koioto.Player);
        // A measure lasts 1000000 at BPM 240, so the time counts measures; section 0 has six and
        // ends at 6. LEFT and RIGHT move one measure, and in this chart the modified keys reach 0
        // or 6.
        foreach (var (keys, time) in new[] { ("RIGHT", 1), ("RIGHT", 2), ("LCONTROL RIGHT", 6), ("LEFT", 5), ("LSHIFT LEFT", 0), ("LSHIFT RIGHT", 6), ("LCONTROL LEFT", 0) })
        {
            game.Press(keys).Until(() => Koioto.Player.Scroller == null && Koioto.Player.Counter[0].Value == time * 1000000, 5);
        }
    }

    [Fact]
    public void ReloadsTheChart()
    {
        Game.Prepare(settings => settings["activeHotReload"] = true);
        using var game = new Game(ChartPath);
        game.UntilScene(() => Koioto.Player);
        // The second note of 1234 is Ka; 1134 turns it into Don and 1434 into KaBig.
        Assert.True(Note(1, Notes.Ka));
        File.WriteAllText(ChartPath, Game.Chart.Replace("1234,", "1134,"));
        // F5 reloads on demand; the second edit is picked up when the window loses and regains
        // focus, with activeHotReload on.
        game.Press("F5").Until(() => Note(1, Notes.Don), 5);
        // Only the text before the resource's first '(' is compared, so whatever follows it may
        // vary.
        Assert.Contains(Koioto.NotificationManager.Notifications, n => n.Message.StartsWith(Message.HotReload.Split('(')[0]));
        File.WriteAllText(ChartPath, Game.Chart.Replace("1234,", "1434,"));
        game.Press("blur").Press("focus").Until(() => Note(1, Notes.KaBig), 5);

        static bool Note(int index, Notes type) => Koioto.Player.Chips[0].Sections[0].Where(c => c.IsNote).ElementAt(index).NoteType == type;
    }

    [Fact]
    public void ResultsGoBackAndAgain()
    {
        Game.Prepare(settings => settings["defaultDifficulty"] = "Easy");
        using var game = new Game(ChartPath);
        // On results, a click at 1880,40 plays the same song and course again, and a click at
        // 40,40 returns to song select.
        game.UntilScene(() => Koioto.Player).Press("SPACE").UntilScene(() => Koioto.Result);
        var song = Koioto.NowSong;
        game.Press("click 1880 40").UntilScene(() => Koioto.Player);
        Assert.Same(song, Koioto.NowSong);
        Assert.Equal([Courses.Easy], Koioto.NowSongCourse);
        game.Press("SPACE").UntilScene(() => Koioto.Result).Press("click 40 40").UntilScene(() => Koioto.SongSelect);
    }

    [Fact]
    public void CallsTheOverlayHooks()
    {
        Game.Prepare(Game.AutoPlay, "Example.HookPrinter");
        var game = new Game();
        var counter = new FrameCounter();
        EventHandler add = (sender, e) => Koioto.OverlayPlugin.Plugins.Add(counter);
        using (game)
        {
            // Added on the game's thread at a frame's start: OnUpdate comes once a frame, as OnDraw does.
            game.UntilScene(() => Koioto.SongSelect);
            Koioto.WindowFocused += add;
            game.Press("blur").Press("focus").Frames(10);
            Koioto.WindowFocused -= add;
            var draws = counter.Draws;
            // When read, Updates may be one ahead of Draws but never behind, and there must be at
            // least one update.
            Assert.InRange(counter.Updates, Math.Max(draws, 1), draws + 1);
            game.Press("RETURN").Until(() => Koioto.DialogManager.DialogShowing);
            // RIGHT moves the course to Oni, whose roll and balloon fire OnRoll and
            // OnBrokeBalloon; with autoStart and auto play on, the run plays itself to Result.
            game.Press("RIGHT").Press("RETURN").UntilScene(() => Koioto.Result);
        }
        // Distinct keeps each hook's first appearance, so this is the order in which hooks first
        // fired over the whole run, ending with OnDisable at quit.
        Assert.Equal(["OnEnable", "OnChangedResolution", "OnUpdate", "OnSelectedSong", "OnSongSelect", "OnDraw", "OnChangedSection", "OnPlayer", "OnChangedCombo",
            "OnChangedMainScore", "OnHitNote", "OnRoll", "OnChangedSubScore", "OnBrokeBalloon", "OnResult", "OnDisable"],
            Regex.Matches(game.Printed, @"\[HookPrinter\] (\w+)\(").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
    }

    [Fact]
    public void SwitchesFullScreenAndAutoPlay()
    {
        Game.Prepare();
        using var game = new Game();
        game.UntilScene(() => Koioto.SongSelect);
        Assert.False(Logic.Window.IsFullScreen);
        // F11 enters full screen, and its notification names the key; F11 leaves it, and maximize
        // also enters full screen.
        game.Press("F11").Until(() => Logic.Window.IsFullScreen && Notified(string.Format(Message.ExitFullscreen, "F11")), 5);
        game.Press("F11").Until(() => !Logic.Window.IsFullScreen, 5).Press("maximize").Until(() => Logic.Window.IsFullScreen, 5);
        // F1 switches auto play for player 1, and the notification reports it enabled.
        game.Press("F1").Until(() => Koioto.Settings.PlayingOption.Single.AutoPlay && Notified(string.Format(Message.SwitchAutoPlay, 1, Common.Enabled)), 5);
    }

    [Fact]
    public void SavesAScreenshot()
    {
        Game.Prepare();
        using var game = new Game();
        // Prepare deleted Screenshots, so a single png comes from this one F12.
        game.UntilScene(() => Koioto.SongSelect).Press("F12").Until(() => Directory.Exists("Screenshots") && Directory.GetFiles("Screenshots", "*.png").Length == 1, 5);
    }

    [Fact]
    public void ShowsTheErrorDialogAndEnds()
    {
        Game.Prepare();
        // Invalid JSON makes the start throw, so the error dialog opens; once it is answered with
        // OK, the run must end.
        File.WriteAllText("Settings.json", "{ broken");
        using var game = new Game();
        Game.Answer("OK");
        Assert.True(SpinWait.SpinUntil(() => game.Ended, 10000));
    }

    [Fact]
    public void KeepsOnlyTheNewestLog()
    {
        Game.Prepare();
        new Game().UntilScene(() => Koioto.SongSelect).Dispose();
        var first = Directory.GetFiles("Logs").Single();
        // The wait makes the second run start in a later second than the first.
        Thread.Sleep(1000);
        new Game().UntilScene(() => Koioto.SongSelect).Dispose();
        // After the second run only one log remains, and it is not the first run's log.
        Assert.NotEqual(first, Directory.GetFiles("Logs").Single());
    }

    [Fact]
    public void AsksWhetherToTrustAPlugin()
    {
        Game.Prepare();
        // HookPrinter is listed neither as trusted nor as untrusted, so the game asks; 信頼する is the
        // trust button's text.
        File.WriteAllText("Plugins.json", new JObject { ["trustedPlugin"] = new JArray("ChartReader.TJAReader") }.ToString());
        using (var game = new Game())
        {
            Game.Answer("信頼する");
            game.UntilScene(() => Koioto.SongSelect);
            Assert.Contains("[HookPrinter] OnEnable()", game.Printed);
        }
        // The answer is saved to Plugins.json as trusted.
        Assert.Contains("Example.HookPrinter", JObject.Parse(File.ReadAllText("Plugins.json"))["trustedPlugin"]);
    }
}
