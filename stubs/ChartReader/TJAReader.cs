// The game's .tja chart reader, built into Plugins/.
using System.Globalization;
using System.Text;
using Koioto.Plugin;
using Koioto.Support;
using Koioto.Support.FileReader;

namespace ChartReader;

public class TJAReader : IChartReadable
{
    public string Name => "TJA Reader";

    public string[] Creator => ["Koioto"];

    public string Description => "Reads .tja charts.";

    public string Version => "1.0";

    public string[] GetExtensions() => [".tja"];

    public Player<Playable> GetPlayable(string filePath, Courses courses)
    {
        if (!Read(filePath).Courses.TryGetValue(courses, out var course)) return null;

        Playable Make(string side) => course.Blocks.TryGetValue(side, out var b) ? new Playable { Sections = Build(b.Header, b.Lines, course.Balloons).Sections } : null;
        var p1 = Make("P1");
        var p2 = Make("P2");
        return new Player<Playable> { Single = Make("") ?? p1 ?? p2, Multiple = p1 != null && p2 != null ? [p1, p2] : [] };
    }

    public ChartMetadata GetChartInfo(string filePath)
    {
        var (_, courses) = Read(filePath);
        // Sections come from the chart in the file with the most of them, so that they cover any course.
        var infos = courses.Values.SelectMany(c => c.Blocks.Values).Select(b => Build(b.Header, b.Lines, []).Infos).OrderByDescending(i => i.Count).First();
        var dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
        // Movie and Background hold only nulls, one per section, though the TJA format has a
        // BGMOVIE header for a chart's movie; this stub never reads it.
        return new ChartMetadata
        {
            Title = infos.Select(i => i[0]).ToArray(),
            Subtitle = infos.Select(i => i[1]).ToArray(),
            Music = infos.Select(i => string.IsNullOrEmpty(i[2]) ? null : Path.Combine(dir, i[2])).ToArray(),
            Movie = new string[infos.Count],
            Background = new string[infos.Count],
        };
    }

    public SongSelectMetadata GetSelectable(string filePath)
    {
        var (header, courses) = Read(filePath);
        var metadata = new SongSelectMetadata
        {
            Title = Value(header, "TITLE"),
            SubTitle = Subtitle(Value(header, "SUBTITLE")),
            BPM = header.ContainsKey("BPM") ? Number(header["BPM"]) : null,
            FilePath = filePath,
        };
        foreach (var c in courses)
            metadata[c.Key] = new CourseInfo { Level = c.Value.Level };
        return metadata;
    }

    private class Course
    {
        public Courses? Kind;
        public int Level;
        public int[] Balloons = [];
        /// <summary>
        /// The lines between #START and #END by side ("", "P1", "P2"), with the header as it stood at #START.
        /// </summary>
        public Dictionary<string, (Dictionary<string, string> Header, List<string> Lines)> Blocks = [];
    }

    private static (Dictionary<string, string> Header, Dictionary<Courses, Course> Courses) Read(string path)
    {
        var bytes = File.ReadAllBytes(path);
        string text;
        try
        {
            text = new UTF8Encoding(false, true).GetString(bytes).TrimStart('\uFEFF');
        }
        catch (DecoderFallbackException)
        {
            text = Encoding.GetEncoding(932).GetString(bytes);
        }

        var header = new Dictionary<string, string>();
        var courses = new Dictionary<Courses, Course>();
        // A chart without COURSE is an Oni chart; LEVEL and BALLOON written before any COURSE hold for every course.
        var course = new Course { Kind = Courses.Inner };
        var common = course;
        List<string> lines = null;
        foreach (var raw in text.Split('\n'))
        {
            var comment = raw.IndexOf("//");
            var line = (comment < 0 ? raw : raw.Substring(0, comment)).Trim();
            if (line.Length == 0) continue;

            if (lines != null)
            {
                if (line.StartsWith("#END")) lines = null;
                else lines.Add(line);
            }
            else if (line.StartsWith("#START"))
            {
                lines = [];
                course.Blocks[line.Substring(6).Trim().ToUpperInvariant()] = (new Dictionary<string, string>(header), lines);
                if (course.Kind is { } kind) courses[kind] = course;
            }
            else if (line.IndexOf(':') is var colon and > 0)
            {
                var value = line.Substring(colon + 1).Trim();
                switch (line.Substring(0, colon).Trim().ToUpperInvariant())
                {
                    case "COURSE":
                        var kind = CourseOf(value);
                        course = kind != null && courses.TryGetValue(kind.Value, out var c) ? c : new Course { Kind = kind, Level = common.Level, Balloons = common.Balloons };
                        break;
                    case "LEVEL":
                        course.Level = (int)Number(value);
                        break;
                    case "BALLOON":
                        course.Balloons = value.Split([','], StringSplitOptions.RemoveEmptyEntries).Select(s => (int)Number(s)).ToArray();
                        break;
                    case var key:
                        header[key] = value;
                        break;
                }
            }
        }
        return (header, courses);
    }

    private static Courses? CourseOf(string name) => name.ToLowerInvariant() switch
    {
        "easy" or "0" => Courses.Easy,
        "normal" or "1" => Courses.Normal,
        "hard" or "2" => Courses.Hard,
        "oni" or "3" => Courses.Inner,
        "edit" or "4" => Courses.Edit,
        _ => null,
    };

    private static readonly Notes[] NoteOf = [Notes.None, Notes.Don, Notes.Ka, Notes.DonBig, Notes.KaBig, Notes.SmallRoll, Notes.Roll, Notes.Balloon, Notes.None, Notes.PotionBalloon, Notes.DonBigHand, Notes.KaBigHand];

    /// <summary>
    /// Turns one chart into chips per section, with each section's title, subtitle and wave.
    /// </summary>
    private static (List<Chip>[] Sections, List<string[]> Infos) Build(Dictionary<string, string> header, List<string> lines, int[] balloons)
    {
        var offset = Number(Value(header, "OFFSET") ?? "0") * 1000000;
        var bpm = header.ContainsKey("BPM") ? Number(header["BPM"]) : 120;
        var measure = new Measure(4, 4);
        var gogo = false;
        var sections = new List<List<Chip>>();
        var infos = new List<string[]>();
        List<Chip> chips = null;
        double time = 0;
        Chip roll = null;
        var balloon = 0;
        // The notes and commands of the measure being read; commands before its first note apply at once.
        var pending = new List<string>();

        Chip Add(Chips type, Notes note = Notes.None)
        {
            var chip = new Chip { ChipType = type, NoteType = note, Time = (long)Math.Round(time), BPM = bpm, Measure = measure, IsGoGoTime = gogo };
            chips.Add(chip);
            return chip;
        }

        void Section(string title, string subtitle, string wave)
        {
            chips = [];
            sections.Add(chips);
            infos.Add([title, Subtitle(subtitle), wave]);
            // OFFSET is where the chart starts in the music: the first measure begins -OFFSET seconds
            // after the music starts, and whichever of the two comes first is at time 0.
            time = Math.Max(offset, 0);
            Add(Chips.MusicStartPoint);
            time = Math.Max(-offset, 0);
        }

        void Command(string line)
        {
            var parts = line.Split([' ', '\t'], 2, StringSplitOptions.RemoveEmptyEntries);
            var arg = parts.Length > 1 ? parts[1] : "";
            // Only these five commands act; the TJA format defines more that this stub skips
            // without effect, among them #DELAY, which shifts the notes after it in time, #SCROLL
            // and #BARLINEOFF, so a chart with #DELAY 1.0 gets every later note one second earlier
            // here than the format places it.
            switch (parts[0].ToUpperInvariant())
            {
                case "#BPMCHANGE":
                    bpm = Number(arg);
                    break;
                case "#MEASURE":
                    var m = arg.Split('/');
                    measure = new Measure(Number(m[0]), Number(m[1]));
                    break;
                case "#GOGOSTART":
                    gogo = true;
                    break;
                case "#GOGOEND":
                    gogo = false;
                    break;
                case "#NEXTSONG":
                    var s = arg.Split(',').Select(a => a.Trim()).Concat(["", "", "", ""]).ToArray();
                    // A #NEXTSONG before the first measure names the first section; after it, a bar
                    // line closes the section at the end of its last measure.
                    if (chips.Any(c => c.ChipType == Chips.BarLine))
                    {
                        Add(Chips.BarLine);
                        Section(s[0], s[1], s[3]);
                    }
                    else infos[infos.Count - 1] = [s[0], Subtitle(s[1]), s[3]];
                    break;
            }
        }

        Section(Value(header, "TITLE"), Value(header, "SUBTITLE"), Value(header, "WAVE"));
        foreach (var line in lines)
        {
            // Branch commands (#BRANCHSTART, #N, #E, #M, #BRANCHEND) also fall through Command
            // with no effect, so the notes of all three branches are read one after another as a
            // single track, each branch taking its own measures in time.
            if (line[0] == '#')
            {
                if (pending.Count == 0) Command(line);
                else pending.Add(line);
                continue;
            }
            foreach (var ch in line)
            {
                if (ch != ',')
                {
                    if (NoteIndex(ch) >= 0) pending.Add(ch.ToString());
                    continue;
                }

                // A measure's notes divide its length evenly; an empty measure still lasts its length.
                Add(Chips.BarLine);
                var count = pending.Count(p => p[0] != '#');
                if (count == 0) time += 240000000 / bpm * measure.GetRate();
                foreach (var p in pending)
                {
                    if (p[0] == '#')
                    {
                        Command(p);
                        continue;
                    }
                    var n = NoteIndex(p[0]);
                    if (n == 8)
                    {
                        if (roll != null) roll.RollEnd = Add(Chips.RollEnd);
                        roll = null;
                    }
                    else if (n is 5 or 6 or 7 or 9)
                    {
                        if (roll == null)
                        {
                            roll = Add(Chips.Note, NoteOf[n]);
                            // Balloons take the BALLOON counts in order; one past the list needs 5 hits.
                            if (n is 7 or 9) roll.RollObjective = balloon < balloons.Length ? balloons[balloon++] : 5;
                        }
                    }
                    else if (n != 0)
                    {
                        Add(Chips.Note, NoteOf[n]);
                    }
                    time += 240000000 / bpm * measure.GetRate() / count;
                }
                pending.Clear();
            }
        }
        // A bar line closes the last measure too: the section lasts until it.
        Add(Chips.BarLine);
        return (sections.Select(s => s.OrderBy(c => c.Time).ToList()).ToArray(), infos);
    }

    private static int NoteIndex(char c) => "0123456789AB".IndexOf(c);

    private static string Value(Dictionary<string, string> header, string key) => header.TryGetValue(key, out var v) ? v : null;

    private static string Subtitle(string s) => s != null && (s.StartsWith("--") || s.StartsWith("++")) ? s.Substring(2) : s;

    private static double Number(string s) => double.Parse(s.Trim(), CultureInfo.InvariantCulture);
}
