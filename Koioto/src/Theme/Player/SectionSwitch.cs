namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;

/// <summary>
/// The new section's title and subtitle slide in over the lane, stop, and slide out; the subtitle
/// follows DiffDuration later. Durations are in microseconds.
/// </summary>
public class SectionSwitch
{
    public int InOutDuration { get; set; } = 250000;

    public int StopDuration { get; set; } = 1000000;

    public int DiffDuration { get; set; } = 100000;

    /// <summary>
    /// Widest title and subtitle in pixels; the slide starts and ends this far beyond the lane.
    /// </summary>
    public int TitleMaxSize { get; set; } = 1000;

    public int SubtitleMaxSize { get; set; } = 1000;

    public StringTexture TitleFont { get; set; } = new StringTexture()
    {
        Font = new Font { FontSize = 56, EdgeSize = 8 },
        ForeColor = new Color { Red = 255, Green = 255, Blue = 255 },
    };

    public StringTexture SubtitleFont { get; set; } = new StringTexture()
    {
        Font = new Font { FontSize = 32, EdgeSize = 6 },
        ForeColor = new Color { Red = 255, Green = 255, Blue = 255 },
    };

    public Player<NormalTexture> Title { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture { X = 1180, Y = 370, ReferencePoint = Amaoto.ReferencePoint.Center },
        Multiple =
        [
            new NormalTexture { X = 1180, Y = 370, ReferencePoint = Amaoto.ReferencePoint.Center },
            new NormalTexture { X = 1180, Y = 630, ReferencePoint = Amaoto.ReferencePoint.Center }
        ]
    };

    public Player<NormalTexture> Subtitle { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture { X = 1180, Y = 430, ReferencePoint = Amaoto.ReferencePoint.Center },
        Multiple =
        [
            new NormalTexture { X = 1180, Y = 430, ReferencePoint = Amaoto.ReferencePoint.Center },
            new NormalTexture { X = 1180, Y = 690, ReferencePoint = Amaoto.ReferencePoint.Center }
        ]
    };
}
