/*
 * Holds song-select data for one chart, with per-course info kept in a dictionary behind an
 * indexer.
 */
using Koioto.Support.FileReader;

namespace Koioto.Support;

/// <summary>
/// 選曲画面で使う譜面の情報。コースごとの情報は、譜面にないコースなら null。
/// </summary>
public class SongSelectMetadata
{
    private readonly Dictionary<Courses, CourseInfo> CourseInfos = [];

    public string Title { get; set; }

    public string SubTitle { get; set; }

    public string Artist { get; set; }

    public double? BPM { get; set; }

    public string AlbumartPath { get; set; }

    public string FilePath { get; set; }

    public CourseInfo this[Courses course]
    {
        // An absent course reads as null rather than throwing. Setting adds or replaces the entry,
        // and a stored null also reads as null.
        get => CourseInfos.TryGetValue(course, out var info) ? info : null;
        set => CourseInfos[course] = value;
    }
}

/// <summary>
/// 1 つのコースの情報。
/// </summary>
public class CourseInfo
{
    public int Level { get; set; }
}
