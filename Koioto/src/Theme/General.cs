namespace Koioto.Theme;

using global::Koioto.Support.Theme;
using System.Drawing;

/// <summary>
/// Theme-wide values: the name, the screen size the theme is drawn for and the common buttons.
/// </summary>
public class General
{
    public string Name { get; set; } = Properties.Common.DefaultTheme;

    public int Width { get; set; } = 1920;

    public int Height { get; set; } = 1080;

    /// <summary>
    /// The most players the theme has layouts for; Koioto falls back to one player above it.
    /// </summary>
    public int MaximumPlayer { get; set; } = 2;

    /// <summary>
    /// Corner size of GUI\Focus.png that keeps its size when the focus frame stretches.
    /// </summary>
    public Size FocusSliceSize { get; set; } = new Size(16, 16);

    public Support.Theme.Font NormalButtonFont { get; set; } = new Support.Theme.Font()
    {
        FontSize = 32,
        EdgeSize = 0,
    };

    public Support.Theme.Color PrimaryButtonTextColor { get; set; } = new Support.Theme.Color()
    {
        Red = 255,
        Green = 255,
        Blue = 255,
    };

    public Support.Theme.Color SecondaryButtonTextColor { get; set; } = new Support.Theme.Color()
    {
        Red = 18,
        Green = 18,
        Blue = 18,
    };

    public Size NormalButtonSize { get; set; } = new Size(320, 80);

    /// <summary>
    /// Fills the album art's square behind art of another shape; null leaves it transparent.
    /// </summary>
    public System.Drawing.Color? AlbumArtBackgroundColor { get; set; } = System.Drawing.Color.Black;
}
