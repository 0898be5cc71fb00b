namespace Koioto.Support.Theme;

/// <summary>
/// 同じ大きさの区画に分けた画像のテーマ。
/// </summary>
public class SplitTexture : NormalTexture
{
    /// <summary>
    /// 区画 1 つ分の幅。
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// 区画 1 つ分の高さ。
    /// </summary>
    public int Height { get; set; }
}
