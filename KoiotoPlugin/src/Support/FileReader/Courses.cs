namespace Koioto.Support.FileReader;

/// <summary>
/// 譜面のコース。Inner は鬼コース。
/// </summary>
public enum Courses
{
    Easy,
    Normal,
    Hard,
    Inner,
    Edit
}
