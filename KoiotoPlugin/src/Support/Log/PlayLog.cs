/*
 * Keeps one player's play record: four per-section log arrays built at construction, with a fresh
 * object per section, plus one ComboLog that spans sections. The totals are recomputed from
 * ScoreLogs on every read.
 */
using Koioto.Support.FileReader;

namespace Koioto.Support.Log;

/// <summary>
/// 1 人分の演奏の記録。セクションごとの記録と、曲全体のコンボを持つ。
/// </summary>
public class PlayLog
{
    /// <summary>
    /// A sectionCount of 0 gives empty arrays and totals of 0; a negative count makes
    /// Enumerable.Range throw.
    /// </summary>
    public PlayLog(int sectionCount)
    {
        ComboLogs = [.. Enumerable.Range(0, sectionCount).Select(_ => new ComboLog())];
        ScoreLogs = [.. Enumerable.Range(0, sectionCount).Select(_ => new ScoreLog())];
        JudgeLogs = [.. Enumerable.Range(0, sectionCount).Select(_ => new JudgeLog())];
        ReplayLogs = [.. Enumerable.Range(0, sectionCount).Select(_ => new ReplayLog())];
    }

    public ComboLog[] ComboLogs { get; }

    public ScoreLog[] ScoreLogs { get; }

    public JudgeLog[] JudgeLogs { get; }

    public ReplayLog[] ReplayLogs { get; }

    /// <summary>
    /// セクションをまたいで続くコンボ。
    /// </summary>
    public ComboLog Combo { get; } = new();

    /// <summary>
    /// 全セクションの主スコアの合計。
    /// </summary>
    public long TotalMainScore => ScoreLogs.Sum(s => s.MainScore);

    /// <summary>
    /// 全セクションの副スコア (連打) の合計。
    /// </summary>
    public long TotalSubScore => ScoreLogs.Sum(s => s.SubScore);
}

/// <summary>
/// コンボ数と最大コンボ数。コンボを足すか切るかは呼び出し側が決める。
/// </summary>
public class ComboLog
{
    public long NowCombo { get; private set; }

    public long MaxCombo { get; private set; }

    public void AddCombo()
    {
        NowCombo++;
        // Example: three AddCombo calls, then Reset, then two more leave NowCombo at 2 and
        // MaxCombo at 3.
        MaxCombo = Math.Max(MaxCombo, NowCombo);
    }

    /// <summary>
    /// コンボを切る。最大コンボ数は残る。
    /// </summary>
    public void Reset() => NowCombo = 0;

    /// <summary>
    /// NowCombo is kept, so right after this call MaxCombo can be below NowCombo until the next
    /// AddCombo.
    /// </summary>
    public void ResetMaxCombo() => MaxCombo = 0;
}

/// <summary>
/// 主スコア (判定ごとの固定点) と副スコア (連打 1 打ごとの固定点)。
/// </summary>
public class ScoreLog
{
    private const long PerfectScore = 1000;
    private const long GoodScore = 500;
    private const long RollScore = 100;

    public long MainScore { get; private set; }

    public long SubScore { get; private set; }

    /// <summary>
    /// 判定の点を足す。Good より悪い判定は 0 点。
    /// </summary>
    public void AddMainScore(Judge judge)
    {
        // Example: Perfect, Good and Miss add 1000 + 500 + 0 = 1500. Excellent and Null also add
        // 0.
        MainScore += judge switch
        {
            Judge.Perfect => PerfectScore,
            Judge.Good => GoodScore,
            _ => 0,
        };
    }

    /// <summary>
    /// Each roll hit adds 100, so 12 hits give 1200.
    /// </summary>
    public void AddSubScore() => SubScore += RollScore;

    public void Reset() => MainScore = SubScore = 0;
}

/// <summary>
/// 判定ごとの数。
/// </summary>
public class JudgeLog
{
    /// <summary>
    /// Judges never added have no entry, and the indexer reads them as 0.
    /// </summary>
    private readonly Dictionary<Judge, int> Counts = [];

    /// <summary>
    /// その判定になったノーツの数。
    /// </summary>
    public int this[Judge judge] => Counts.TryGetValue(judge, out var count) ? count : 0;

    /// <summary>
    /// チップの判定を数える。
    /// </summary>
    public void AddJudge(Chip chip) => Counts[chip.Judge] = this[chip.Judge] + 1;

    public void Reset() => Counts.Clear();
}

/// <summary>
/// 判定したチップを順に持つ。
/// </summary>
public class ReplayLog
{
    /// <summary>
    /// Holds references to the Chip objects, so later changes to a chip show up here.
    /// </summary>
    public List<Chip> Chips { get; } = [];

    public void Reset() => Chips.Clear();
}
