/*
 * Holds per-section chart strings in parallel arrays that start empty rather than null, so reading
 * Length before any assignment gives 0.
 */
namespace Koioto.Support;

/// <summary>
/// 譜面のセクションごとの情報。配列の添字がセクション番号で、ないものは null。パスは譜面からの絶対パス。
/// </summary>
public class ChartMetadata
{
    public string[] Title { get; set; } = [];

    public string[] Subtitle { get; set; } = [];

    public string[] Music { get; set; } = [];

    public string[] Movie { get; set; } = [];

    public string[] Background { get; set; } = [];
}
