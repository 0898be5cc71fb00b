/*
 * Tests song-list navigation, full-screen fitting, plug-in loading and settings write-back. Three
 * of the four tests call Game.Prepare, construct a real Game, wait until song select is reached,
 * and then read back the window size, the plug-in registries, the log or Settings.json. Files a
 * test writes are deleted in its finally block. FirstReader and SecondReader are compiled into
 * this test assembly, and that assembly is copied into Plugins as a reader plug-in.
 */
using DxLibDLL;
using Koioto.Logic.SongSelect;
using Koioto.Plugin;
using Koioto.Support;
using Koioto.Support.FileReader;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Koioto.Tests;

/// <summary>
/// The rules under song select, the window and start-up: song list steps, full-screen fit, plug-ins, settings.
/// </summary>
public class SupportRuleTests
{
    [Fact]
    public void SongStepsWrapWithinTheirFolder()
    {
        // A and C are empty folders and B holds x and y; the asserts expect GetChildList to return
        // them in the order A, B, C.
        var root = Path.Combine(Path.GetTempPath(), "KoiotoSongManager");
        foreach (var d in new[] { "A", "B/x", "B/y", "C" }) Directory.CreateDirectory(Path.Combine(root, d));
        var top = SelectableSong.GetChildList(root, null);
        var (a, b, c) = (top[0], top[1], top[2]);
        var (x, y) = (b.ChildList[0], b.ChildList[1]);
        Assert.Same(b, SongManager.GetNextSong(a, top));
        // Stepping past the last entry of a list wraps to its first, and stepping back from the
        // first wraps to its last.
        Assert.Same(a, SongManager.GetNextSong(c, top));
        Assert.Same(c, SongManager.GetPrevSong(a, top));
        Assert.Same(x, SongManager.GetNextSong(y, top));
        Assert.Same(y, SongManager.GetPrevSong(x, top));
        Assert.Same(x, SongManager.GetChildSong(b));
        Assert.Same(a, SongManager.GetChildSong(a)); // an empty folder is not entered
        Assert.Same(b, SongManager.GetParentSong(x));
        // A top-level entry has no parent, so it returns itself.
        Assert.Same(a, SongManager.GetParentSong(a));
    }

    /// <summary>
    /// Worked case on a 1920×1080 desktop: 2560×1080 scales by 1920/2560 = 0.75 to 1920×810, and
    /// then y = (1080 − 810) / 2 = 135. A 1440×1080 game already fills the height, so x = (1920 −
    /// 1440) / 2 = 240.
    /// </summary>
    [Theory]
    [InlineData(1440, 1080, 1440, 1080, 240, 0)] // 4:3: full height, centred across
    [InlineData(2560, 1080, 1920, 810, 0, 135)]  // wider: full width, centred down
    [InlineData(1280, 720, 1920, 1080, 0, 0)]    // 16:9 like the desktop: fills it
    public void FullScreenFitsTheGameIntoTheDesktop(int gameWidth, int gameHeight, int width, int height, int x, int y)
    {
        Game.Prepare();
        var general = Path.Combine("Theme", "General.json");
        // The theme's game size is written before the Game is built, so start-up reads it.
        File.WriteAllText(general, new JObject { ["width"] = gameWidth, ["height"] = gameHeight }.ToString());
        try
        {
            using var game = new Game();
            game.UntilScene(() => Koioto.SongSelect).Press("F11").Until(() => Logic.Window.IsFullScreen);
            DX.GetWindowSize(out var w, out var h);
            DX.GetWindowPosition(out var left, out var top);
            Assert.Equal((width, height, x, y), (w, h, left, top));
        }
        finally
        {
            File.Delete(general);
        }
    }

    [Fact]
    public void PluginsLoadByTrustAndExtension()
    {
        // The two reader type names go to Game.Prepare. Readers.dll is a copy of this assembly, so
        // both classes below are found in it.
        Game.Prepare(null, typeof(FirstReader).FullName, typeof(SecondReader).FullName);
        string readers = Path.Combine("Plugins", "Readers.dll"), broken = Path.Combine("Plugins", "Broken.dll");
        File.Copy(typeof(FirstReader).Assembly.Location, readers, true);
        File.WriteAllText(broken, "not a dll");
        try
        {
            using var game = new Game();
            game.UntilScene(() => Koioto.SongSelect);
            string Reader(string extension) => Koioto.FileReaderPlugin.GetFileReadable(extension)?.GetType().Name;
            // Both readers claim ".y", and the expected result is FirstReader. ".z" comes only
            // from SecondReader.
            Assert.Equal(("TJAReader", "FirstReader", "SecondReader"), (Reader(".tja"), Reader(".y"), Reader(".z")));
            // The lookup needs the leading dot and matches case exactly.
            Assert.Equal((null, null), (Reader(".TJA"), Reader("tja")));
            // With no reader for the extension, GetPlayables yields a single null.
            Assert.Equal([null], Koioto.FileReaderPlugin.GetPlayables(".TJA", "test.TJA", [Courses.Easy]));
            // The untrusted example is skipped without the trust dialog; the broken file is told of.
            Assert.Empty(Koioto.OverlayPlugin.Plugins);
            game.Until(() => game.Log.Contains("Broken.dll"));
        }
        finally
        {
            File.Delete(readers);
            File.Delete(broken);
        }
    }

    [Fact]
    public void StartWritesBackEveryMissingSetting()
    {
        // Collects every property path, including nested ones, in document order.
        static string[] Paths(JObject json) => json.Descendants().OfType<JProperty>().Select(p => p.Path).ToArray();
        string[] all = null;
        // The callback edits the prepared settings before start-up: it drops a top-level key and a
        // nested key, and changes one value.
        Game.Prepare(s =>
        {
            all = Paths(s);
            s.Remove("keyInput");
            ((JObject)s["playingKeys"]).Remove("multiple");
            s["windowHeight"] = 600;
        });
        using (var game = new Game())
        {
            game.UntilScene(() => Koioto.SongSelect);
        }
        var written = JObject.Parse(File.ReadAllText("Settings.json"));
        // The paths are compared in order, so the rewritten file must hold every original key in
        // the same order. The changed height must also survive.
        Assert.Equal(all, Paths(written));
        Assert.Equal(600, (int)written["windowHeight"]);
    }
}

/// <summary>
/// Two chart readers in one plug-in file, both claiming ".y".
/// </summary>
public class FirstReader : IChartReadable
{
    public string Name => GetType().Name;
    public string[] Creator => [];
    public string Description => "";
    public string Version => "";
    /// <summary>
    /// Virtual so SecondReader can replace the list.
    /// </summary>
    public virtual string[] GetExtensions() => [".y"];
    public Player<Playable> GetPlayable(string filePath, Courses courses) => null;
    public ChartMetadata GetChartInfo(string filePath) => null;
    public SongSelectMetadata GetSelectable(string filePath) => null;
}

public class SecondReader : FirstReader
{
    public override string[] GetExtensions() => [".z", ".y"];
}
