/*
 * One player's chart: chip lists indexed by section, an empty array by default.
 */
using Koioto.Support.FileReader;

namespace Koioto.Support;

/// <summary>
/// 1 人分の再生できる譜面。セクションごとに時間順のチップのリストを持つ。
/// </summary>
public class Playable
{
    public List<Chip>[] Sections { get; set; } = [];
}
