namespace Koioto.Theme.Player;

using global::Koioto.Support.Theme;

/// <summary>
/// The song title at the top right, with the current section's name below it.
/// </summary>
public class SongTitle
{
    public StringTexture TitleFont { get; set; } = new StringTexture()
    {
        Font = new Font { FontSize = 48, EdgeSize = 6 },
        ForeColor = new Color { Red = 255, Green = 255, Blue = 255 },
    };

    public StringTexture SectionFont { get; set; } = new StringTexture()
    {
        Font = new Font { FontSize = 32, EdgeSize = 4 },
        ForeColor = new Color { Red = 255, Green = 255, Blue = 255 },
    };

    public NormalTexture Title { get; set; } = new NormalTexture { X = 1880, Y = 40, ReferencePoint = Amaoto.ReferencePoint.TopRight };

    public NormalTexture Section { get; set; } = new NormalTexture { X = 1880, Y = 120, ReferencePoint = Amaoto.ReferencePoint.TopRight };

    /// <summary>
    /// The section name fades out and in again over this time while the section switches.
    /// </summary>
    public int SectionFadeDuration { get; set; } = 200000;
}
