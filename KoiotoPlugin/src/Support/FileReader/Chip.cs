/*
 * Describes one chip's timing, type, roll state and judgement. Comparison looks only at Time, so
 * sorting a list of chips orders it by time.
 */
namespace Koioto.Support.FileReader;

/// <summary>
/// 譜面上の 1 つのチップ。時間はセクションの先頭からのマイクロ秒で、時間順に比較できる。
/// </summary>
public class Chip : IComparable<Chip>, IComparable
{
    /// <summary>
    /// セクションの先頭からの時間 (マイクロ秒)。
    /// </summary>
    public long Time { get; set; }

    public Chips ChipType { get; set; }

    public Notes NoteType { get; set; }

    public SENotes SENote { get; set; }

    public bool IsNote => ChipType == Chips.Note;

    public double BPM { get; set; }

    /// <summary>
    /// Defaults to 4/4, whose GetRate is 1.
    /// </summary>
    public Measure Measure { get; set; } = new Measure(4, 4);

    public bool IsGoGoTime { get; set; }

    /// <summary>
    /// 連打・風船の終わりのチップ。
    /// </summary>
    public Chip RollEnd { get; set; }

    public int RollCount { get; set; }

    /// <summary>
    /// 風船を割るのに必要な打数。
    /// </summary>
    public int RollObjective { get; set; }

    public bool IsHitted { get; set; }

    public bool CanShow { get; set; } = true;

    public Judge Judge { get; set; } = Judge.Null;

    /// <summary>
    /// 判定したときのずれ (マイクロ秒)。負なら早い。
    /// </summary>
    public long DiffTime { get; set; }

    /// <summary>
    /// Any chip compares greater than null. Equal times compare as 0, so chips at the same time
    /// keep no defined order under an unstable sort such as List.Sort.
    /// </summary>
    public int CompareTo(Chip other) => other is null ? 1 : Time.CompareTo(other.Time);

    public int CompareTo(object obj) => CompareTo(obj as Chip);
}
