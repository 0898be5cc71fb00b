using System.Drawing;
using Koioto.Plugin;
using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Log;

namespace Example;

/// <summary>
/// An overlay plug-in that prints each hook it receives, with its arguments, to standard output.
/// </summary>
public class HookPrinter : KoiotoPlugin
{
    public override string Name => "Hook Printer";

    public override string[] Creator => ["Koioto"];

    public override string Description => "Prints each hook the game calls, with its arguments.";

    public override string Version => "1.0";

    private readonly Dictionary<string, string> Seen = [];
    private string Screen;

    private static void Print(string line) => Console.WriteLine("[HookPrinter] " + line);

    private static string Describe(Chip chip) => $"{chip.NoteType} at {chip.Time} us, {chip.Judge}, rolls {chip.RollCount}/{chip.RollObjective}";

    // OnUpdate, OnDraw, OnSongSelect, OnPlayer and OnResult come every frame, so each is printed only when it
    // first arrives on a screen (a screen starts when OnSongSelect, OnPlayer or OnResult follows another of
    // them) or when its argument changes (OnPlayer's tick value: when it reaches another whole second).
    private void PrintFrame(string line, string key = "", bool screen = false)
    {
        var hook = line.Substring(0, line.IndexOf('('));
        if (screen && hook != Screen)
        {
            Seen.Clear();
            Screen = hook;
        }
        if (Seen.TryGetValue(hook, out var seen) && seen == key) return;
        Seen[hook] = key;
        Print(line);
    }

    public override void OnEnable() => Print("OnEnable()");

    public override void OnDisable() => Print("OnDisable()");

    public override void OnChangedResolution(Size size) => Print($"OnChangedResolution({size.Width}x{size.Height})");

    public override void OnUpdate() => PrintFrame("OnUpdate()");

    public override void OnDraw() => PrintFrame("OnDraw()");

    public override void OnSongSelect() => PrintFrame("OnSongSelect()", screen: true);

    public override void OnPlayer(long sectionTickValue) => PrintFrame($"OnPlayer({sectionTickValue})", (sectionTickValue / 1000000).ToString(), true);

    public override void OnResult() => PrintFrame("OnResult()", screen: true);

    public override void OnSelectedSong(Playable[] playable, ChartMetadata chartInfo, PlayLog[] playLogs) =>
        Print($"OnSelectedSong(playables: {playable?.Length}, title: {string.Join(" / ", chartInfo?.Title ?? [])}, play logs: {playLogs?.Length})");

    public override void OnChangedSection(int sectionIndex, int player, List<Chip> section) =>
        Print($"OnChangedSection(section {sectionIndex}, player {player}, {section.Count(c => c.IsNote)} notes)");

    public override void OnHitNote(Chip chip, int player) => Print($"OnHitNote({Describe(chip)}, player {player})");

    public override void OnRoll(Chip chip, int player) => Print($"OnRoll({Describe(chip)}, player {player})");

    public override void OnBrokeBalloon(Chip chip, int player) => Print($"OnBrokeBalloon({Describe(chip)}, player {player})");

    public override void OnChangedCombo(long combo, int player) => Print($"OnChangedCombo({combo}, player {player})");

    public override void OnChangedMainScore(long mainScore, int player) => Print($"OnChangedMainScore({mainScore}, player {player})");

    public override void OnChangedSubScore(long subScore, int player) => Print($"OnChangedSubScore({subScore}, player {player})");
}
