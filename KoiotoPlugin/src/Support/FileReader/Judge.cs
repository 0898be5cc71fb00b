namespace Koioto.Support.FileReader;

/// <summary>
/// 判定。良いものから順に並び、Excellent より小さい値はそれより良い判定、大きい値は見逃し。
/// Excellent は叩けたがコンボの切れる判定。Null はまだ判定されていないチップ。
/// </summary>
public enum Judge
{
    Perfect,
    Good,
    Excellent,
    Miss,
    Null
}
