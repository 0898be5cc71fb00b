using Koioto.Support;
using Koioto.Support.Log;
using System.Collections.Generic;
using System.Drawing;
using FileReader = Koioto.Support.FileReader;

namespace Koioto.Plugin
{
    /// <summary>
    /// 描画用クラスを扱うクラスの軸になるクラス
    /// </summary>
    public abstract class Overlay : IPlugable
    {
        /// <summary>
        /// プラグイン名を返します
        /// </summary>
        public virtual string Name { get; }

        /// <summary>
        /// プラグイン作者を返します
        /// </summary>
        public virtual string[] Creator { get; }

        /// <summary>
        /// プラグインの概要を返します
        /// </summary>
        public virtual string Description { get; }

        /// <summary>
        /// プラグインのバージョンを返します
        /// </summary>
        public virtual string Version { get; }

        /// <summary>
        /// 有効化時に実行されるものです
        /// </summary>
        public virtual void OnEnable() { }

        /// <summary>
        /// 無効化時に実行されるものです
        /// </summary>
        public virtual void OnDisable() { }

        /// <summary>
        /// 毎フレームに実行されるものです
        /// </summary>
        public virtual void OnUpdate() { }

        /// <summary>
        /// 描画時に実行されるものです
        /// </summary>
        public virtual void OnDraw() { }

        /// <summary>
        /// 曲が選択された時に実行されるものです
        /// </summary>
        /// <param name="playable">読み込んだ譜面</param>
        /// <param name="chartInfo">譜面情報</param>
        /// <param name="playLogs">過去プレイログ</param>
        public virtual void OnSelectedSong(Playable[] playable, ChartMetadata chartInfo, PlayLog[] playLogs) { }

        /// <summary>
        /// ノートを叩いた時に実行されるものです
        /// </summary>
        /// <param name="chip">叩いたノーツ情報</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnHitNote(FileReader.Chip chip, int player) { }

        /// <summary>
        /// ノートの連打をした時に実行されるものです
        /// </summary>
        /// <param name="chip">連打したノーツ情報</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnRoll(FileReader.Chip chip, int player) { }

        /// <summary>
        /// 風船を割った時に実行されるものです。32bit文字ならば一文字ごとに発動します
        /// </summary>
        /// <param name="chip">叩いたノーツ情報</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnBrokeBalloon(FileReader.Chip chip, int player) { }

        /// <summary>
        /// コンボが変化した時に実行されるものです
        /// </summary>
        /// <param name="combo">コンボ数</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnChangedCombo(long combo, int player) { }

        /// <summary>
        /// 得点が変化した時に実行されるものです
        /// </summary>
        /// <param name="mainScore">得点値</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnChangedMainScore(long mainScore, int player) { }

        /// <summary>
        /// 得点が変化した時に実行されるものです
        /// </summary>
        /// <param name="subScore">得点値</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        public virtual void OnChangedSubScore(long subScore, int player) { }

        /// <summary>
        /// 小節を跨いだ時に実行されます
        /// </summary>
        /// <param name="sectionIndex">小節位置</param>
        /// <param name="player">プレイ中のプレイヤー</param>
        /// <param name="section">小節情報</param>
        public virtual void OnChangedSection(int sectionIndex, int player, List<FileReader.Chip> section) { }

        /// <summary>
        /// 選曲中に実行されます
        /// </summary>
        public virtual void OnSongSelect() { }

        /// <summary>
        /// プレイ中に実行されます
        /// </summary>
        public virtual void OnPlayer(long sectionTickValue) { }

        /// <summary>
        /// リザルト時に実行されます
        /// </summary>
        public virtual void OnResult() { }

        /// <summary>
        /// 画面解像度が変更された時に実行されます
        /// </summary>
        public virtual void OnChangedResolution(Size size) { }
    }
}
