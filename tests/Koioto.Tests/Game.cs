using System.Collections.Concurrent;
using System.Reflection;
using System.Windows.Forms;
using DrawPart = Amaoto.GUI.DrawPart;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Koioto.Tests;

/// <summary>
/// One run of the game in the tests' output folder (Koioto.exe, Theme and Plugins are copied there), on a
/// thread of its own. The test is the DxLib stand-in's standard input: each line it sends is one frame's
/// input.
/// </summary>
internal sealed class Game : TextReader, IDisposable
{
    internal static readonly string Dir = Path.GetDirectoryName(typeof(Koioto).Assembly.Location);

    internal const string Chart = """
        TITLE:Test Song
        SUBTITLE:--Tester
        BPM:240
        WAVE:song.wav
        OFFSET:0
        COURSE:Easy
        LEVEL:3
        #START
        1000,
        #END
        COURSE:Oni
        LEVEL:8
        BALLOON:3
        #START
        1234,
        #GOGOSTART
        5000,
        0008,
        7000,
        0008,
        #GOGOEND
        1111,
        #NEXTSONG Second,--Two,Genre,song.wav
        1020,
        #END
        """;

    private readonly BlockingCollection<string> Lines = [];
    private readonly StringWriter Output = new();
    private readonly TextWriter Stdout = Console.Out;
    private readonly Thread Thread;

    /// <summary>
    /// Sets up the folder: Settings.json (the defaults, changed by <paramref name="settings"/>),
    /// Plugins.json trusting the chart reader and the given classes, and Songs/test.tja with silent
    /// music. Old logs and screenshots are removed.
    /// </summary>
    internal static void Prepare(Action<JObject> settings = null, params string[] trusted)
    {
        Environment.CurrentDirectory = Dir;
        foreach (var d in new[] { "Songs", "Logs", "Screenshots" })
        {
            if (Directory.Exists(d)) Directory.Delete(d, true);
        }
        Support.ConfigManager.SaveConfig(new Support.Settings(), "Settings.json");
        var json = JObject.Parse(File.ReadAllText("Settings.json"));
        settings?.Invoke(json);
        File.WriteAllText("Settings.json", json.ToString());
        File.WriteAllText("Plugins.json", new JObject
        {
            ["trustedPlugin"] = new JArray(new[] { "ChartReader.TJAReader" }.Concat(trusted)),
            ["untrustedPlugin"] = new JArray(new[] { "Example.HookPrinter" }.Except(trusted)),
        }.ToString());
        Directory.CreateDirectory("Songs");
        File.WriteAllText(@"Songs/test.tja", Chart);
        File.Copy(Path.Combine("Theme", "Sounds", "Don.wav"), @"Songs/song.wav");
    }

    internal static void AutoPlay(JObject settings)
    {
        settings["autoStart"] = true;
        settings["playingOption"]["single"]["autoPlay"] = true;
    }

    internal Game(params string[] args)
    {
        Console.SetIn(this);
        Console.SetOut(Output);
        // As in a new process: DxLib and the game's static state start afresh (a run that threw leaves them set).
        DxLibDLL.DX.DxLib_End();
        foreach (var field in typeof(Koioto).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
        {
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
        // Program.Run: the game's own start, with its error dialog and the log kept.
        var run = typeof(Koioto).Assembly.GetType("Koioto.Program").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);
        Thread = new Thread(() => run.Invoke(null, [args]));
        Thread.Start();
    }

    public override string ReadLine() => Lines.TryTake(out var line, Timeout.Infinite) ? line : null;

    /// <summary>
    /// Queues lines of input, one a frame.
    /// </summary>
    internal Game Send(params string[] lines)
    {
        foreach (var line in lines)
        {
            Lines.Add(line);
        }
        return this;
    }

    /// <summary>
    /// Waits until the game reaches the condition, failing after <paramref name="seconds"/>.
    /// </summary>
    internal Game Until(Func<bool> condition, int seconds = 30)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (!Thread.IsAlive || ErrorShown || DateTime.Now > end) throw new TimeoutException(Printed);
            Thread.Sleep(10);
        }
        return this;
    }

    /// <summary>
    /// Sends one line and waits until it has been read as a frame's input.
    /// </summary>
    internal Game Press(string line)
    {
        Send(line);
        return Until(() => Lines.Count == 0).Frames(2);
    }

    internal Game Frames(int count)
    {
        Thread.Sleep(count * 1000 / 60 + 20);
        return this;
    }

    /// <summary>
    /// Waits until the scene is shown and enabled, with no scene change running, and one frame more for
    /// the rest of its Enable.
    /// </summary>
    internal Game UntilScene(Func<Amaoto.Scene> scene) =>
        Until(() => Koioto.Scene != null && Koioto.Scene.Scenes.Contains(scene()) && scene().Enabled && !Koioto.SceneChanger.IsChangingScene).Frames(1);

    internal string Printed => Output.ToString();

    internal bool Ended => !Thread.IsAlive;

    /// <summary>
    /// The trace log as written so far.
    /// </summary>
    internal string Log
    {
        get
        {
            Koioto.Tracer.Flush();
            using var stream = new FileStream(Directory.GetFiles("Logs").Max(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(stream).ReadToEnd();
        }
    }

    /// <summary>
    /// Clicks the button with the given text in the open dialog form (the TaskDialog stand-in).
    /// </summary>
    internal static void Answer(string text)
    {
        var end = DateTime.Now.AddSeconds(30);
        Button button = null;
        while (button == null && DateTime.Now < end)
        {
            Thread.Sleep(50);
            button = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.Cast<Control>().SelectMany(Flatten)).OfType<Button>().FirstOrDefault(b => b.Text.StartsWith(text));
        }
        Assert.NotNull(button);
        button.Invoke(new Action(button.PerformClick));
        SpinWait.SpinUntil(() => Application.OpenForms.Count == 0, 5000);
    }

    private static IEnumerable<Control> Flatten(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(Flatten));

    /// <summary>
    /// The GUI parts of the dialog that the game's DialogManager shows, depth first.
    /// </summary>
    internal static IEnumerable<DrawPart> DialogParts()
    {
        var dialog = (Support.GUI.Dialog)typeof(Logic.DialogManager).GetField("Dialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Koioto.DialogManager);
        return Parts(dialog.Content);
    }

    private static IEnumerable<DrawPart> Parts(DrawPart p) => new[] { p }.Concat(p.Child.SelectMany(Parts));

    /// <summary>
    /// Clicks the middle of a GUI part.
    /// </summary>
    internal Game Click(DrawPart part) => Press($"click {part.AbsoluteX + part.Width / 2} {part.AbsoluteY + part.Height / 2}");

    /// <summary>
    /// A dialog form is open while the game runs and no test answers it: the error dialog, the game threw.
    /// </summary>
    private bool ErrorShown => Application.OpenForms.Count > 0 && Thread.IsAlive;

    public void Dispose()
    {
        Send("quit");
        Lines.CompleteAdding();
        var ended = !ErrorShown && Thread.Join(TimeSpan.FromSeconds(30));
        var error = "";
        if (!ended)
        {
            error = string.Join("\n", Application.OpenForms.Cast<Form>().SelectMany(Flatten).Select(c => c.Text));
            Answer("OK");
            Thread.Join();
        }
        Console.SetOut(Stdout);
        Assert.True(ended, Printed + error);
    }
}
