namespace Koioto.Support.FileReader;

/// <summary>
/// 拍子。4/4 拍子が 1 倍になる。
/// </summary>
public class Measure
{
    public Measure(double part, double beat)
    {
        Part = part;
        Beat = beat;
    }

    /// <summary>
    /// 分子。
    /// </summary>
    public double Part { get; }

    /// <summary>
    /// 分母。
    /// </summary>
    public double Beat { get; }

    /// <summary>
    /// 4/4 拍子に対する長さの比を返す。3/4 なら 0.75。
    /// </summary>
    public double GetRate() => Part / Beat;
}
