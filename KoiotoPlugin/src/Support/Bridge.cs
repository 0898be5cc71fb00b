/*
 * Holds the game's shared objects in static properties that stay null until Init sets them, so
 * anything that reads them, such as ThemeLoader or SystemSound, must run after Init.
 */
using System.Reflection;

namespace Koioto.Support;

/// <summary>
/// ゲーム本体のオブジェクトをサポートライブラリとプラグインに渡す。
/// </summary>
public static class Bridge
{
    /// <summary>
    /// 実行ファイルのあるフォルダ。
    /// </summary>
    public static string EXEDir { get; private set; }

    /// <summary>
    /// テーマのフォルダ (EXEDir\Theme)。
    /// </summary>
    public static string ThemeDir { get; private set; }

    public static Settings Settings { get; private set; }

    public static CommonAssets CommonAssets { get; private set; }

    /// <summary>
    /// Unlike the others, this setter is public, so an instance can be assigned after Init.
    /// SystemSound's constructor itself reads SoundManager and ThemeDir from here.
    /// </summary>
    public static SystemSound SystemSound { get; set; }

    public static NotificationManager NotificationManager { get; private set; }

    public static SoundManager SoundManager { get; private set; }

    /// <summary>
    /// ゲーム本体のアセンブリとオブジェクトを受け取る。
    /// </summary>
    public static void Init(Assembly assembly, Settings settings, CommonAssets commonAssets, SystemSound systemSound, NotificationManager notificationManager, SoundManager soundManager)
    {
        EXEDir = Path.GetDirectoryName(assembly.Location);
        // With the executable in folder X, ThemeDir is X\Theme.
        ThemeDir = Path.Combine(EXEDir, "Theme");
        Settings = settings;
        CommonAssets = commonAssets;
        SystemSound = systemSound;
        NotificationManager = notificationManager;
        SoundManager = soundManager;
    }
}
