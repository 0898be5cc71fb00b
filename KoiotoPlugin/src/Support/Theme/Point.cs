namespace Koioto.Support.Theme;

/// <summary>
/// テーマの座標。
/// </summary>
public class Point
{
    public int X { get; set; }

    public int Y { get; set; }
}
