namespace Koioto.Support.FileReader;

/// <summary>
/// チップの種類。連打と風船は Note のチップで始まり、RollEnd のチップで終わる。
/// </summary>
public enum Chips
{
    Note,
    RollEnd,
    BarLine,
    MusicStartPoint,
    VideoStartPoint
}
