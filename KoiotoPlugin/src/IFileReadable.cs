using Koioto.Support;
using Koioto.Support.FileReader;

namespace Koioto.Plugin
{
    /// <summary>
    /// 各種ファイル読み込み用のクラスに継承するインターフェースです
    /// </summary>
    public interface IFileReadable : IPlugable
    {
        /// <summary>
        /// 対応ファイル形式。ピリオドなし
        /// </summary>
        string[] GetExtensions();
        
        /// <summary>
        /// プレイを出来るコンテンツを取得します
        /// </summary>
        /// <param name="filePath">tjaファイル</param>
        /// <param name="courses">選択中のコースです</param>
        /// <returns>読み込みをしたコンテンツ</returns>
        Player<Playable> GetPlayable(string filePath, Courses courses);

        /// <summary>
        /// 譜面詳細を取得します
        /// </summary>
        /// <param name="filePath">tjaファイル</param>
        /// <returns>譜面詳細</returns>
        ChartMetadata GetChartInfo(string filePath);

        /// <summary>
        /// 選択できるコンテンツ情報を取得します
        /// </summary>
        /// <param name="filePath">tjaファイル</param>
        /// <returns>選択でき得るコンテンツ</returns>
        SongSelectMetadata GetSelectable(string filePath);
    }
}
