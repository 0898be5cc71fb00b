// Replaces the engine library Amaoto: a sound handed to DxLib, its position in seconds and its volume 0-100.
using DxLibDLL;

namespace Amaoto;

public class Sound : IDisposable
{
    private readonly int ID;
    private int volume = 100;
    private int? NextPan;
    private double? NextSpeed;

    public Sound(string path)
    {
        FileName = path;
        ID = DX.LoadSoundMem(path);
        IsEnable = ID != -1;
    }

    public string FileName { get; }
    public bool IsEnable { get; private set; }

    public double Time
    {
        get => DX.GetSoundCurrentTime(ID) / 1000.0;
        set => DX.SetSoundCurrentTime((long)(value * 1000), ID);
    }

    public int Volume
    {
        get => volume;
        set => DX.ChangeVolumeSoundMem((volume = value) * 255 / 100, ID);
    }

    /// <summary>
    /// The pan and speed set by SetNextPan/SetNextSpeed apply to this play only.
    /// </summary>
    public void Play(bool playFromBegin = true)
    {
        DX.ChangePanSoundMem(NextPan ?? 0, ID);
        DX.SetFrequencySoundMem(-1, ID);
        if (NextSpeed is { } speed) DX.SetFrequencySoundMem((int)(DX.GetFrequencySoundMem(ID) * speed), ID);
        (NextPan, NextSpeed) = (null, null);
        DX.PlaySoundMem(ID, DX.DX_PLAYTYPE_BACK, playFromBegin ? DX.TRUE : DX.FALSE);
    }

    public void Stop() => DX.StopSoundMem(ID);

    public void SetNextPan(int pan) => NextPan = pan;

    public void SetNextSpeed(double speed) => NextSpeed = speed;

    public void Dispose()
    {
        DX.DeleteSoundMem(ID);
        IsEnable = false;
    }
}
