/*
 * Holds how theme text is drawn, a font size with edge width and a fore and edge colour; each
 * setting starts as a new object, so none is null.
 */
namespace Koioto.Support.Theme;

/// <summary>
/// 文字の描き方。BackColor は縁取りの色。
/// </summary>
public class StringTexture
{
    public Font Font { get; set; } = new();

    public Color ForeColor { get; set; } = new();

    public Color BackColor { get; set; } = new();
}

/// <summary>
/// フォントの大きさと縁取りの太さ。
/// </summary>
public class Font
{
    public int FontSize { get; set; }

    public int EdgeSize { get; set; }
}

/// <summary>
/// 0-255 の色。Alpha の既定は不透明。
/// </summary>
public class Color
{
    public int Red { get; set; }

    public int Green { get; set; }

    public int Blue { get; set; }

    public int Alpha { get; set; } = 255;

    /// <summary>
    /// Alpha goes first because FromArgb takes alpha, red, green, blue; it throws when any value is
    /// outside 0-255.
    /// </summary>
    public System.Drawing.Color GetColor() => System.Drawing.Color.FromArgb(Alpha, Red, Green, Blue);
}
