/*
 * Reads a two-section chart with the TJA reader and checks the chips as text: their types, their
 * times in microseconds and their go-go flags. It also checks the balloon's hit count, tempo and
 * measure, and the links from rolls to their ends.
 */
using Koioto.Support.FileReader;
using Xunit;

namespace Koioto.Tests;

/// <summary>
/// The .tja reader's chips, timing and sections.
/// </summary>
public class ChartReaderTests
{
    private const string Chart = """
        TITLE:One
        BPM:120
        WAVE:a.ogg
        COURSE:Oni
        BALLOON:4
        #START
        1,
        #BPMCHANGE 240
        #MEASURE 2/4
        2020,
        #GOGOSTART
        3478,
        #GOGOEND
        #NEXTSONG Two,--Sub,Genre,b.ogg
        6008,
        #END
        """;

    /// <summary>
    /// Writes to a fixed temp path, overwriting the file from any earlier run, and returns that
    /// path.
    /// </summary>
    private static string Write()
    {
        var path = Path.Combine(Path.GetTempPath(), "KoiotoReader", "chart.tja");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, Chart);
        return path;
    }

    [Fact]
    public void ReadsNotesTimingAndSections()
    {
        var sections = new ChartReader.TJAReader().GetPlayable(Write(), Courses.Inner).GetPlayer(0).Sections;
        // At BPM 120 a 4/4 measure lasts 2000000; after #BPMCHANGE 240 and 2/4 a measure lasts
        // 500000. Each digit of 2020 then takes 125000, so the two Ka land at 2000000 and 2250000.
        // Notes show their note type, other chips their chip type, and ! marks go-go time.
        static string Show(List<Chip> chips) => string.Join(" ", chips.Select(c => $"{(c.IsNote ? c.NoteType.ToString() : c.ChipType.ToString())}@{c.Time}{(c.IsGoGoTime ? "!" : "")}"));
        Assert.Equal("MusicStartPoint@0 BarLine@0 Don@0 BarLine@2000000 Ka@2000000 Ka@2250000 "
            + "BarLine@2500000! DonBig@2500000! KaBig@2625000! Balloon@2750000! RollEnd@2875000! BarLine@3000000", Show(sections[0]));
        // A bar line closes each section; a new one starts its time afresh, the tempo and measure go on.
        Assert.Equal("MusicStartPoint@0 BarLine@0 Roll@0 RollEnd@375000 BarLine@500000", Show(sections[1]));
        // Index 9 comes after MusicStartPoint, three bar lines and five notes; index 10 is the
        // RollEnd made by the 8 of 3478.
        var balloon = sections[0][9];
        Assert.Equal((4, sections[0][10]), (balloon.RollObjective, balloon.RollEnd));
        // The 240 and the rate 0.5 come from #BPMCHANGE and #MEASURE 2/4, and the 4 comes from
        // BALLOON:4.
        Assert.Equal((240d, 0.5), (balloon.BPM, balloon.Measure.GetRate()));
        Assert.Same(sections[1][3], sections[1][2].RollEnd);
    }
}
