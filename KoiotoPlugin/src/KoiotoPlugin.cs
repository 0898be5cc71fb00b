using System;
using System.Collections.Generic;
using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Log;

namespace Koioto.Plugin;
/// <summary>
/// Base class for add-ons: every hook is a virtual no-op, so a subclass overrides only the events
/// it needs. The four descriptive properties have no setter or initializer, so they stay null
/// unless a subclass overrides them, and a host that shows them must be ready for null. The class
/// is abstract even though nothing in it is abstract, so it can only be used through a subclass. It
/// implements IPlugable through these virtual properties, which means any override is also the
/// value seen through the interface.
/// </summary>
public abstract class KoiotoPlugin : IPlugable
{
    /// <summary>
    /// プラグインの表示名。
    /// </summary>
    public virtual string Name { get; }
    /// <summary>
    /// プラグイン製作者の名前。
    /// </summary>
    public virtual string[] Creator { get; }
    /// <summary>
    /// プラグインの説明文。
    /// </summary>
    public virtual string Description { get; }
    /// <summary>
    /// プラグインのバージョン。
    /// </summary>
    public virtual string Version { get; }

    /// <summary>
    /// プラグインが有効になったときに呼び出される。
    /// </summary>
    public virtual void OnEnable()
    {

    }

    /// <summary>
    /// プラグインが無効になったときに呼び出される。
    /// </summary>
    public virtual void OnDisable()
    {

    }


    /// <summary>
    /// 毎フレーム呼び出される更新処理。
    /// </summary>
    public virtual void OnUpdate()
    {

    }

    /// <summary>
    /// 毎フレーム呼び出される描画処理。
    /// </summary>
    public virtual void OnDraw()
    {

    }

    /// <summary>
    /// 選択した曲が変わったときに呼び出される。
    /// </summary>
    /// <param name="playable">選択された曲のプレイ情報</param>
    /// <param name="chartInfo">選択された曲のチャート情報</param>
    /// <param name="playLogs">記録されたプレイログの配列</param>
    public virtual void OnSelectedSong(Playable[] playable, ChartMetadata chartInfo, PlayLog[] playLogs)
    {

    }

    /// <summary>
    /// ノーツが叩かれたときに呼び出される。
    /// </summary>
    /// <param name="chip">叩かれたノーツチップ</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnHitNote(Chip chip, int player)
    {
    }

    /// <summary>
    /// 連打付きノーツ（ロール）が叩かれたときに呼び出される。
    /// </summary>
    /// <param name="chip">叩かれたロールノーツ</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnRoll(Chip chip, int player)
    {
    }

    /// <summary>
    /// 風船が割れたときに呼び出される。
    /// </summary>
    /// <param name="chip">対象の風船ノーツ</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnBrokeBalloon(Chip chip, int player)
    {
    }

    /// <summary>
    /// コンボ数が変化したときに呼び出される。
    /// </summary>
    /// <param name="combo">更新後のコンボ数</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnChangedCombo(long combo, int player)
    {
    }

    /// <summary>
    /// 主スコアが変化したときに呼び出される。
    /// </summary>
    /// <param name="mainScore">更新後の主スコア</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnChangedMainScore(long mainScore, int player)
    {
    }

    /// <summary>
    /// 副スコアが変化したときに呼び出される。
    /// </summary>
    /// <param name="subScore">更新後の副スコア</param>
    /// <param name="player">プレイヤー番号</param>
    public virtual void OnChangedSubScore(long subScore, int player)
    {
    }

    /// <summary>
    /// セクションが変化したときに呼び出される。
    /// </summary>
    /// <param name="sectionIndex">新しいセクションのインデックス</param>
    /// <param name="player">プレイヤー番号</param>
    /// <param name="section">現在のセクションのチップリスト</param>
    public virtual void OnChangedSection(int sectionIndex, int player, List<Chip> section)
    {
    }

    /// <summary>
    /// 選曲画面に戻ったときに呼び出される。
    /// </summary>
    public virtual void OnSongSelect()
    {

    }

    /// <summary>
    /// プレイ開始時に呼び出される。
    /// </summary>
    /// <param name="sectionTickValue">開始セクションのティック値</param>
    public virtual void OnPlayer(long sectionTickValue)
    {

    }

    /// <summary>
    /// リザルト画面が開かれたときに呼び出される。
    /// </summary>
    public virtual void OnResult()
    {

    }

    /// <summary>
    /// ゲーム画面の解像度が変更されたときに呼び出される。
    /// </summary>
    /// <param name="size">新しい解像度</param>
    public virtual void OnChangedResolution(System.Drawing.Size size)
    {
    }

}
