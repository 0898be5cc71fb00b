using Koioto.Support;
using Koioto.Support.FileReader;

namespace Koioto.Plugin;
/// <summary>
/// A chart-reader add-on is a full IPlugable, so it must supply the same name, authors, description
/// and version as other add-ons. It does not inherit from KoiotoPlugin and gets none of its
/// game-event hooks.
/// </summary>
public interface IChartReadable : IPlugable
{
    /// <summary>
    /// このプラグインが対応する譜面ファイル拡張子(.tja, .bmsなど)の配列を返す。
    /// </summary>
    /// <returns>対応する拡張子の配列</returns>
    string[] GetExtensions();

    /// <summary>
    /// 指定した譜面ファイルのパスから再生情報 <see cref="Player{TPlayable}"/> を取得する。
    /// </summary>
    /// <param name="filePath">譜面ファイルのフルパス</param>
    /// <param name="courses">選択されたコース情報</param>
    /// <returns>指定された譜面を再生可能 <see cref="Player{TPlayable}"/> インスタンス</returns>
    Player<Playable> GetPlayable(string filePath, Courses courses);

    /// <summary>
    /// 指定した譜面ファイルのパスからチャートのメタ情報を取得する。
    /// </summary>
    /// <param name="filePath">対象譜面ファイルのフルパス</param>
    /// <returns>チャートの基本情報を含む<see cref="ChartMetadata"/></returns>
    ChartMetadata GetChartInfo(string filePath);
    /// <summary>
    /// Like the other readers, this takes the chart file path and returns the metadata used on the
    /// song-select screen.
    /// </summary>
    SongSelectMetadata GetSelectable(string filePath);
}
