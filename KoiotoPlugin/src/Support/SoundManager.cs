/*
 * Tracks the volume of each sound type and every loaded sound with its type. ChangeVolume
 * therefore reaches sounds loaded earlier, and Load starts new ones at the current volume.
 */
using Amaoto;

namespace Koioto.Support;

/// <summary>
/// 音の種類ごとの音量を持ち、読み込んだ音に当てる。
/// </summary>
public class SoundManager
{
    private readonly Dictionary<SoundType, int> Volumes = new()
    {
        [SoundType.BGM] = 100,
        [SoundType.SE] = 100,
        [SoundType.Voice] = 100,
        [SoundType.Movie] = 100,
    };

    private readonly List<(Sound Sound, SoundType Type)> Sounds = [];

    /// <summary>
    /// 種類の音量 (0-100) を変え、その種類の読み込み済みの音にも当てる。
    /// </summary>
    public void ChangeVolume(int volume, SoundType type)
    {
        // Stored first so that later Loads use it. Example: ChangeVolume(50, SE), then Load with
        // SE, starts the new sound at 50. The value is not clamped.
        Volumes[type] = volume;
        foreach (var (sound, _) in Sounds.Where(s => s.Type == type))
        {
            sound.Volume = volume;
        }
    }

    /// <summary>
    /// 種類の音量で音を読み込み、後の音量変更のために覚えておく。
    /// </summary>
    public Sound Load(string path, SoundType type)
    {
        // 破棄済みの音は忘れる。
        Sounds.RemoveAll(s => !s.Sound.IsEnable);
        var sound = new Sound(path) { Volume = Volumes[type] };
        Sounds.Add((sound, type));
        return sound;
    }
}

public enum SoundType
{
    BGM,
    SE,
    Voice,
    Movie
}

/// <summary>
/// 音の出力方式。
/// </summary>
public enum SoundMode
{
    Default,
    Shared,
    Exclusive,
    ASIO
}
