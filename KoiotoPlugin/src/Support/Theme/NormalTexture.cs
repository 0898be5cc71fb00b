/*
 * Adds reference point, scale and opacity to Point's position. The defaults draw at the top-left,
 * unscaled and fully opaque.
 */
using Amaoto;

namespace Koioto.Support.Theme;

/// <summary>
/// テーマのテクスチャの描き方。Util.SetThemeToTexture でテクスチャに当てる。
/// </summary>
public class NormalTexture : Point
{
    public ReferencePoint ReferencePoint { get; set; } = ReferencePoint.TopLeft;

    public double ScaleX { get; set; } = 1.0;

    public double ScaleY { get; set; } = 1.0;

    /// <summary>
    /// 不透明度 (0-1)。
    /// </summary>
    public double Opacity { get; set; } = 1.0;
}
