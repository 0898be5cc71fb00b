// Stands in for DxLib's graphs, screens, movies and sounds: handles with their sizes and play positions; nothing is drawn or heard.
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;

namespace DxLibDLL;

public static partial class DX
{
    // A play position in ms that runs with the clock while playing, at Rate, up to Length (-1: unknown).
    private sealed class Clip
    {
        public long Length = -1;
        public double Rate = 1;
        private bool loop, playing;
        private double start;
        private long since;

        public bool Playing => Position >= 0 && playing;

        public double Position
        {
            get
            {
                if (!playing) return start;
                var p = start + (GetNowHiPerformanceCount() - since) / 1000.0 * Rate;
                if (Length < 0 || p < Length) return p;
                if (loop && Length > 0) return p % Length;
                playing = false;
                return start = Length;
            }
        }

        public void Play(bool loop, bool fromTop)
        {
            Seek(fromTop ? 0 : Position);
            (playing, this.loop) = (true, loop);
        }

        public void Stop() => (start, playing) = (Position, false);
        public void Seek(double ms) => (start, since) = (ms, GetNowHiPerformanceCount());
        public void SetRate(double rate) => (start, since, Rate) = (Position, GetNowHiPerformanceCount(), rate);
    }

    private sealed class Graph
    {
        public int Width, Height;
        public bool IsScreen;
        public readonly Clip Movie = new();
    }

    private sealed class Sound
    {
        public int BaseFrequency, Volume = 255, Pan;
        public readonly Clip Clip = new();
    }

    private static int LastHandle, DrawScreen = DX_SCREEN_BACK;
    private static readonly ConcurrentDictionary<int, Graph> Graphs = new();
    private static readonly ConcurrentDictionary<int, Sound> Sounds = new();

    private static int Add<T>(ConcurrentDictionary<int, T> table, T item)
    {
        var handle = Interlocked.Increment(ref LastHandle);
        table[handle] = item;
        return handle;
    }

    private static int On<T>(ConcurrentDictionary<int, T> table, int handle, Action<T> action)
    {
        if (!table.TryGetValue(handle, out var item)) return -1;
        action(item);
        return 0;
    }

    // DxLib on Windows takes paths written with '\'; this machine's file system needs its own separator.
    private static string LocalPath(string fileName) => fileName.Replace('\\', Path.DirectorySeparatorChar);

    // An image gets the size in its header, another existing file (a movie) an unknown size of 0 x 0.
    public static int LoadGraph(string fileName)
    {
        fileName = LocalPath(fileName);
        if (!File.Exists(fileName)) return -1;
        var size = Size.Empty;
        try
        {
            using var stream = File.OpenRead(fileName);
            using var image = Image.FromStream(stream, false, false);
            size = image.Size;
        }
        catch (ArgumentException) { }
        return Add(Graphs, new Graph { Width = size.Width, Height = size.Height });
    }

    public static int MakeScreen(int sizeX, int sizeY, int useAlphaChannel = FALSE) =>
        sizeX < 0 || sizeY < 0 ? -1 : Add(Graphs, new Graph { Width = sizeX, Height = sizeY, IsScreen = true });

    public static int DeleteGraph(int grHandle) => Graphs.TryRemove(grHandle, out _) ? 0 : -1;

    public static int GetGraphSize(int grHandle, out int sizeX, out int sizeY)
    {
        Graphs.TryGetValue(grHandle, out var g);
        (sizeX, sizeY) = (g?.Width ?? 0, g?.Height ?? 0);
        return g != null ? 0 : -1;
    }

    public static int SetDrawScreen(int drawScreen)
    {
        if (drawScreen != DX_SCREEN_BACK && !(Graphs.TryGetValue(drawScreen, out var g) && g.IsScreen)) return -1;
        DrawScreen = drawScreen;
        return 0;
    }

    public static int GetDrawScreen() => DrawScreen;

    public static int GetDrawScreenSize(out int xSize, out int ySize)
    {
        var size = Graphs.TryGetValue(DrawScreen, out var g) ? new Size(g.Width, g.Height) : GraphMode;
        (xSize, ySize) = (size.Width, size.Height);
        return 0;
    }

    public static int ClearDrawScreen() => 0;
    public static uint GetColor(int red, int green, int blue) => (uint)((red & 255) << 16 | (green & 255) << 8 | (blue & 255));
    public static int SetDrawBlendMode(int blendMode, int blendParam) => Set((blendMode, blendParam));
    public static int DrawBox(int x1, int y1, int x2, int y2, uint color, int fillFlag) => 0;
    public static int DrawRectRotaGraph3F(float xf, float yf, int srcX, int srcY, int width, int height, float cxf, float cyf,
        double extRateX, double extRateY, double angle, int grHandle, int transFlag) => On(Graphs, grHandle, _ => { });
    public static int GraphFilter(int grHandle, int filterType, params int[] param) => On(Graphs, grHandle, _ => { });
    public static int SetMaskScreenGraph(int grHandle) => On(Graphs, grHandle, _ => Set(grHandle));
    public static int SetMaskReverseEffectFlag(int reverseFlag) => Set(reverseFlag);
    public static int SetUseMaskScreenFlag(int validFlag) => Set(validFlag);

    // A blank PNG of the rectangle's size, since nothing is drawn.
    public static int SaveDrawScreenToPNG(int x1, int y1, int x2, int y2, string fileName, int compressionLevel = -1)
    {
        if (x2 <= x1 || y2 <= y1) return -1;
        using var bitmap = new Bitmap(x2 - x1, y2 - y1);
        bitmap.Save(fileName, ImageFormat.Png);
        return 0;
    }

    /// <summary>
    /// A movie's Clip never gets a Length, so TellMovieToGraph keeps rising past the movie's real
    /// end, where DxLib stops a movie there unless it loops.
    /// </summary>
    public static int PlayMovieToGraph(int grHandle, int playType = DX_PLAYTYPE_BACK) => On(Graphs, grHandle, g => g.Movie.Play(playType == DX_PLAYTYPE_LOOP, false));
    public static int PauseMovieToGraph(int grHandle) => On(Graphs, grHandle, g => g.Movie.Stop());
    public static int SeekMovieToGraph(int grHandle, int time) => On(Graphs, grHandle, g => g.Movie.Seek(time));
    public static int TellMovieToGraph(int grHandle) => Graphs.TryGetValue(grHandle, out var g) ? (int)g.Movie.Position : -1;

    // A WAV file gets its length and sample rate from its header; other formats play until stopped.
    public static int LoadSoundMem(string fileName)
    {
        fileName = LocalPath(fileName);
        if (!File.Exists(fileName)) return -1;
        // A file that is not a RIFF WAVE keeps 44100 as its frequency whatever its real rate, so
        // GetFrequencySoundMem reports 44100 and SetFrequencySoundMem scales by it, where DxLib
        // takes the rate from the decoded file.
        var sound = new Sound { BaseFrequency = 44100 };
        using var r = new BinaryReader(File.OpenRead(fileName));
        if (r.BaseStream.Length < 12 || new string(r.ReadChars(4)) != "RIFF" || r.ReadInt32() < 0 || new string(r.ReadChars(4)) != "WAVE")
            return Add(Sounds, sound);
        var byteRate = 0;
        while (r.BaseStream.Length - r.BaseStream.Position >= 8)
        {
            var (id, size) = (new string(r.ReadChars(4)), r.ReadUInt32());
            var next = r.BaseStream.Position + size + (size & 1);
            if (id == "fmt ") (_, sound.BaseFrequency, byteRate) = (r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
            if (id == "data" && byteRate > 0) sound.Clip.Length = size * 1000L / byteRate;
            r.BaseStream.Position = next;
        }
        return Add(Sounds, sound);
    }

    public static int DeleteSoundMem(int soundHandle) => Sounds.TryRemove(soundHandle, out _) ? 0 : -1;
    /// <summary>
    /// Any playType but DX_PLAYTYPE_LOOP plays once and returns at once, where DxLib's
    /// DX_PLAYTYPE_NORMAL waits in this call until the sound ends.
    /// </summary>
    public static int PlaySoundMem(int soundHandle, int playType, int topPositionFlag = TRUE) =>
        On(Sounds, soundHandle, s => s.Clip.Play(playType == DX_PLAYTYPE_LOOP, topPositionFlag == TRUE));
    public static int StopSoundMem(int soundHandle) => On(Sounds, soundHandle, s => s.Clip.Stop());
    public static long GetSoundCurrentTime(int soundHandle) => Sounds.TryGetValue(soundHandle, out var s) ? (long)s.Clip.Position : -1;
    public static int SetSoundCurrentTime(long time, int soundHandle) => On(Sounds, soundHandle, s => s.Clip.Seek(time));
    public static int ChangeVolumeSoundMem(int volumePal, int soundHandle) => On(Sounds, soundHandle, s => s.Volume = volumePal);
    public static int ChangePanSoundMem(int panPal, int soundHandle) => On(Sounds, soundHandle, s => s.Pan = panPal);

    // -1 restores the file's own rate; the position runs faster or slower by the ratio.
    public static int SetFrequencySoundMem(int frequencyPal, int soundHandle) =>
        On(Sounds, soundHandle, s => s.Clip.SetRate(frequencyPal == -1 ? 1 : (double)frequencyPal / s.BaseFrequency));
    public static int GetFrequencySoundMem(int soundHandle) => Sounds.TryGetValue(soundHandle, out var s) ? (int)(s.BaseFrequency * s.Clip.Rate) : -1;
}
