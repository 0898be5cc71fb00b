namespace Koioto.Support.Theme;

/// <summary>
/// 0 から 9 の数字を横に並べた画像で数を描くテーマ。
/// </summary>
public class NumberTexture : NormalTexture
{
    /// <summary>
    /// 数字 1 つ分の幅。
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// 数字 1 つ分の高さ。
    /// </summary>
    public int Height { get; set; }

    /// <summary>
    /// 隣の桁までのずれ。
    /// </summary>
    public Point Spacing { get; set; } = new();

    /// <summary>
    /// value を x, y に揃えて描くときの、上から digitIndex 番目の桁の位置を返す。
    /// </summary>
    public (float, float) GetDrawPoint(long value, int digitIndex, float x, float y, Align align)
    {
        var last = Util.GetDigitsFromLong(value).Length - 1;
        // 揃える点から数えた桁の位置。Right では最後の桁が x, y に来る。
        var step = align switch
        {
            Align.Left => digitIndex,
            Align.Center => digitIndex - last / 2f,
            _ => digitIndex - last,
        };
        return (x + Spacing.X * step, y + Spacing.Y * step);
    }

    /// <summary>
    /// 数字 digit の画像上の範囲を返す。
    /// </summary>
    public System.Drawing.Rectangle GetRectangle(int digit) => new(Width * digit, 0, Width, Height);
}

/// <summary>
/// 数を揃える向き。
/// </summary>
public enum Align
{
    Left,
    Center,
    Right
}
