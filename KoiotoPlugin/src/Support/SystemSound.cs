/*
 * Loads five sounds from ThemeDir\Sounds as SE through Bridge.SoundManager, so SE volume changes
 * apply to them.
 */
using Amaoto;

namespace Koioto.Support;

/// <summary>
/// テーマの Sounds フォルダのシステム音。太鼓の音 Don と Ka は演奏中に型から使うため静的に持つ。
/// </summary>
public class SystemSound
{
    public SystemSound()
    {
        Cancel = Load("Cancel.wav");
        Select = Load("Select.wav");
        Decide = Load("Decide.wav");
        Don = Load("Don.wav");
        Ka = Load("Ka.wav");
    }

    public Sound Cancel { get; }

    public Sound Select { get; }

    public Sound Decide { get; }

    /// <summary>
    /// Static, so each new SystemSound replaces the Don and Ka that every instance sees.
    /// </summary>
    public static Sound Don { get; private set; }

    public static Sound Ka { get; private set; }

    private static Sound Load(string name) => Bridge.SoundManager.Load(Path.Combine(Bridge.ThemeDir, "Sounds", name), SoundType.SE);
}
