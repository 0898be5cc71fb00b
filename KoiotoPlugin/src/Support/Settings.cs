/*
 * Defines the settings tree with a default for every value. Each nested object is created in its
 * initializer, so a new Settings has no null branches. Key fields hold DxLib key codes. Per-player
 * values use Player<T>, whose GetPlayer returns Multiple[player] only when Player is above 1 and
 * the index is in range, and otherwise returns Single.
 */
using DxLibDLL;
using Koioto.Support.FileReader;

namespace Koioto.Support;

/// <summary>
/// Settings.json の内容。ファイルにない項目はここの既定値になる。
/// </summary>
public class Settings
{
    /// <summary>
    /// 文字の描画に使うフォント名。
    /// </summary>
    public string Font { get; set; } = "Meiryo";

    /// <summary>
    /// 表示言語 (ja-JP など)。空なら OS の設定に従う。
    /// </summary>
    public string PreferredLanguage { get; set; } = "";

    /// <summary>
    /// 音量 (0-100)。
    /// </summary>
    public int BGMVolume { get; set; } = 100;

    /// <summary>
    /// Same 0-100 range as BGMVolume.
    /// </summary>
    public int SEVolume { get; set; } = 100;

    public int VoiceVolume { get; set; } = 100;

    public int MovieVolume { get; set; } = 100;

    public SoundMode SoundMode { get; set; } = SoundMode.Default;

    public Discord Discord { get; set; } = new();

    /// <summary>
    /// プレイ人数。
    /// </summary>
    public int Player { get; set; } = 1;

    /// <summary>
    /// Single and Multiple[0] use the defaults D, F, J, K and F1; Multiple[1] uses C, V, N, M and
    /// F2. A third player's index is beyond Multiple, so GetPlayer returns Single's keys.
    /// </summary>
    public Player<PlayingKey> PlayingKeys { get; set; } = new()
    {
        Single = new(),
        Multiple = [new(), new() { LeftKa = DX.KEY_INPUT_C, LeftDon = DX.KEY_INPUT_V, RightDon = DX.KEY_INPUT_N, RightKa = DX.KEY_INPUT_M, SwitchPlayMode = DX.KEY_INPUT_F2 }],
    };

    /// <summary>
    /// Two default option sets, one per player slot.
    /// </summary>
    public Player<PlayingOption> PlayingOption { get; set; } = new() { Single = new(), Multiple = [new(), new()] };

    /// <summary>
    /// 太鼓の音の定位 (左 -255 から右 255)。
    /// </summary>
    public Player<int> PlayerTaikoSEPanning { get; set; } = new() { Single = 0, Multiple = [-128, 128] };

    /// <summary>
    /// 太鼓の音の再生速度 (1 で等速)。
    /// </summary>
    public Player<double> PlayerTaikoSESpeed { get; set; } = new() { Single = 1, Multiple = [1, 1] };

    /// <summary>
    /// 曲選択で決めずに進んだときのコース。
    /// </summary>
    public Courses DefaultDifficulty { get; set; } = Courses.Inner;

    /// <summary>
    /// GUIFocus.Update reads Up, Down, Left, Right and Decide from this object.
    /// </summary>
    public KeyInput KeyInput { get; set; } = new();

    /// <summary>
    /// A bool, separate from KeyInput.FullScreen, which holds a key code.
    /// </summary>
    public bool FullScreen { get; set; } = false;

    public bool VSync { get; set; } = true;

    /// <summary>
    /// ウィンドウモードでのウィンドウの高さ。幅はテーマの縦横比から決まる。
    /// </summary>
    public int WindowHeight { get; set; } = 720;

    public PlayerBackgroundEffect PlayerBackgroundEffect { get; set; } = new();

    /// <summary>
    /// 演奏画面に入ったらすぐに再生を始める。
    /// </summary>
    public bool AutoStart { get; set; } = false;

    /// <summary>
    /// 演奏を止めている間、ウィンドウが前面に来たら譜面を読み込み直す。
    /// </summary>
    public bool ActiveHotReload { get; set; } = false;
}

/// <summary>
/// プレイヤーごとの演奏オプション。
/// </summary>
public class PlayingOption
{
    /// <summary>
    /// Set per player. PlayingKey.SwitchPlayMode is the key tied to it.
    /// </summary>
    public bool AutoPlay { get; set; } = false;

    public double ScrollSpeed { get; set; } = 1.0;

    public bool ShowNotes { get; set; } = true;

    public bool ShowSENotes { get; set; } = true;
}

/// <summary>
/// プレイヤーごとの太鼓のキー (DX のキーコード)。
/// </summary>
public class PlayingKey
{
    /// <summary>
    /// The default lane order from the left is Ka on D, Don on F, Don on J and Ka on K.
    /// </summary>
    public int LeftKa { get; set; } = DX.KEY_INPUT_D;

    public int LeftDon { get; set; } = DX.KEY_INPUT_F;

    public int RightDon { get; set; } = DX.KEY_INPUT_J;

    public int RightKa { get; set; } = DX.KEY_INPUT_K;

    /// <summary>
    /// オートプレイの切り替え。
    /// </summary>
    public int SwitchPlayMode { get; set; } = DX.KEY_INPUT_F1;
}

/// <summary>
/// 操作キー (DX のキーコード)。
/// </summary>
public class KeyInput
{
    public int FullScreen { get; set; } = DX.KEY_INPUT_F11;

    public int Start { get; set; } = DX.KEY_INPUT_SPACE;

    public int Stop { get; set; } = DX.KEY_INPUT_BACK;

    /// <summary>
    /// By default, NextMeasure and PrevMeasure share the right and left arrow codes with Right and
    /// Left below.
    /// </summary>
    public int NextMeasure { get; set; } = DX.KEY_INPUT_RIGHT;

    public int PrevMeasure { get; set; } = DX.KEY_INPUT_LEFT;

    public int HotReload { get; set; } = DX.KEY_INPUT_F5;

    public int Screenshot { get; set; } = DX.KEY_INPUT_F12;

    public int Decide { get; set; } = DX.KEY_INPUT_RETURN;

    public int Cancel { get; set; } = DX.KEY_INPUT_ESCAPE;

    public int Up { get; set; } = DX.KEY_INPUT_UP;

    public int Down { get; set; } = DX.KEY_INPUT_DOWN;

    public int Left { get; set; } = DX.KEY_INPUT_LEFT;

    public int Right { get; set; } = DX.KEY_INPUT_RIGHT;
}

/// <summary>
/// Kept as a nested object, so when written through ConfigManager it appears as discord with the
/// key enable.
/// </summary>
public class Discord
{
    /// <summary>
    /// Discord にプレイ中の曲を表示する。
    /// </summary>
    public bool Enable { get; set; } = false;
}

/// <summary>
/// 演奏画面の背景の効果。0 なら掛けない。
/// </summary>
public class PlayerBackgroundEffect
{
    /// <summary>
    /// ぼかしの強さ。
    /// </summary>
    public int BlurLevel { get; set; } = 0;

    /// <summary>
    /// 明るさの増減。
    /// </summary>
    public int Brightness { get; set; } = 0;
}
