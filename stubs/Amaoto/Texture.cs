// Replaces the engine library Amaoto: textures, movies and off-screen targets as DxLib graph handles.
using System.Drawing;
using DxLibDLL;

namespace Amaoto;

public enum ReferencePoint { TopLeft, TopCenter, TopRight, CenterLeft, Center, CenterRight, BottomLeft, BottomCenter, BottomRight, MiddleCenter }

public class Texture : IDisposable
{
    public Texture(string path)
    {
        FileName = path;
        SetHandle(DX.LoadGraph(path));
    }

    public Texture(int width, int height) => SetHandle(DX.MakeScreen(width, height, DX.TRUE));

    internal Texture(int handle) => SetHandle(handle);

    private void SetHandle(int handle)
    {
        ID = handle;
        IsEnable = handle != -1;
        DX.GetGraphSize(handle, out var w, out var h);
        TextureSize = new Size(w, h);
    }

    public int ID { get; private set; }
    public string FileName { get; }
    public bool IsEnable { get; private set; }
    public Size TextureSize { get; private set; }
    public double ScaleX { get; set; } = 1;
    public double ScaleY { get; set; } = 1;
    public double Opacity { get; set; } = 1;
    public ReferencePoint ReferencePoint { get; set; }

    internal double DrawnWidth => TextureSize.Width * ScaleX;
    internal double DrawnHeight => TextureSize.Height * ScaleY;

    /// <summary>
    /// Where the reference point lies, as fractions of the width and height.
    /// </summary>
    internal (double, double) Anchor => ReferencePoint == ReferencePoint.MiddleCenter ? (0.5, 0.5)
        : ((int)ReferencePoint % 3 / 2.0, (int)ReferencePoint / 3 / 2.0);

    public void Draw() => Draw(0, 0);

    public void Draw(double x, double y) => Draw(x, y, null);

    /// <summary>
    /// Draws the texture (or the part rect of it) with its reference point at (x, y).
    /// </summary>
    public void Draw(double x, double y, Rectangle? rect)
    {
        var src = rect ?? new Rectangle(Point.Empty, TextureSize);
        var (ax, ay) = Anchor;
        Render(x, y, src, src.Width * ax, src.Height * ay, ScaleX, ScaleY, 0);
    }

    /// <summary>
    /// Draws so that the scaled texture's top-left corner is at (x, y), whatever its reference point.
    /// </summary>
    internal void DrawTopLeft(double x, double y)
    {
        var (ax, ay) = Anchor;
        Draw(x + DrawnWidth * ax, y + DrawnHeight * ay);
    }

    /// <summary>
    /// Stretches src of the texture over the box (x, y, w, h).
    /// </summary>
    internal void DrawBox(Rectangle src, double x, double y, double w, double h)
    {
        if (src.Width > 0 && src.Height > 0) Render(x, y, src, 0, 0, w / src.Width, h / src.Height, 0);
    }

    internal void DrawBox(double x, double y, double w, double h) => DrawBox(new Rectangle(Point.Empty, TextureSize), x, y, w, h);

    private void Render(double x, double y, Rectangle src, double cx, double cy, double scaleX, double scaleY, double angle)
    {
        if (!IsEnable) return;
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, (int)(Math.Max(0, Math.Min(1, Opacity)) * 255));
        DX.DrawRectRotaGraph3F((float)x, (float)y, src.X, src.Y, src.Width, src.Height, (float)cx, (float)cy, scaleX, scaleY, angle, ID, DX.TRUE);
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
    }

    public void Dispose()
    {
        DX.DeleteGraph(ID);
        IsEnable = false;
    }
}

public class Movie(string path) : Texture(path)
{
    public void Play(bool loop = false) => DX.PlayMovieToGraph(ID, loop ? DX.DX_PLAYTYPE_LOOP : DX.DX_PLAYTYPE_BACK);

    public void Stop() => DX.PauseMovieToGraph(ID);

    /// <summary>Milliseconds.</summary>
    public double Time
    {
        get => DX.TellMovieToGraph(ID);
        set => DX.SeekMovieToGraph(ID, (int)value);
    }
}

/// <summary>
/// Frames shown one after another at fps.
/// </summary>
public class AnimateTexture
{
    private readonly Texture[] Frames;
    private readonly Counter Counter;

    public AnimateTexture(IEnumerable<Texture> frames, int fps, bool loop)
    {
        Frames = frames.ToArray();
        Counter = new Counter(0, Math.Max(Frames.Length - 1, 0), 1000000 / fps, loop);
    }

    public void Play(bool loop)
    {
        Counter.Loop = loop;
        Counter.Start();
    }

    public Texture GetTexture()
    {
        if (Frames.Length == 0) return null;
        Counter.Tick();
        return Frames[Counter.Value];
    }
}

/// <summary>
/// A nine-slice box: corners of sliceWidth x sliceHeight keep their size, edges and centre stretch.
/// </summary>
public class ResizeableBoxTexture(int sliceWidth, int sliceHeight, Texture texture)
{
    public void Draw(double x, double y, int width, int height)
    {
        var size = texture.TextureSize;
        int[] sx = [0, sliceWidth, size.Width - sliceWidth, size.Width], sy = [0, sliceHeight, size.Height - sliceHeight, size.Height];
        double[] dx = [x, x + sliceWidth, x + width - sliceWidth, x + width], dy = [y, y + sliceHeight, y + height - sliceHeight, y + height];
        for (var i = 0; i < 3; i++)
            for (var j = 0; j < 3; j++)
                texture.DrawBox(new Rectangle(sx[i], sy[j], sx[i + 1] - sx[i], sy[j + 1] - sy[j]), dx[i], dy[j], dx[i + 1] - dx[i], dy[j + 1] - dy[j]);
    }
}

/// <summary>
/// An off-screen target: Draw runs the action with this screen as DxLib's draw screen.
/// </summary>
public class VirtualScreen(int width, int height) : IDisposable
{
    public Texture Texture { get; } = new Texture(DX.MakeScreen(width, height, DX.TRUE));

    public Texture GetTexture() => Texture;

    public void ClearScreen() => Draw(() => DX.ClearDrawScreen());

    public void Draw(Action action)
    {
        var before = DX.GetDrawScreen();
        DX.SetDrawScreen(Texture.ID);
        action();
        DX.SetDrawScreen(before);
    }

    public void Dispose() => Texture.Dispose();
}

/// <summary>
/// Draws an action only where (or, with inside false, only where not) the mask drawn by CreateMask is.
/// </summary>
public class TextureMask(int width, int height) : IDisposable
{
    private readonly VirtualScreen Mask = new(width, height);

    public TextureMask CreateMask(Action action)
    {
        Mask.ClearScreen();
        Mask.Draw(action);
        return this;
    }

    public void Masking(Action action, bool inside)
    {
        DX.SetMaskScreenGraph(Mask.Texture.ID);
        DX.SetMaskReverseEffectFlag(inside ? DX.FALSE : DX.TRUE);
        DX.SetUseMaskScreenFlag(DX.TRUE);
        action();
        DX.SetUseMaskScreenFlag(DX.FALSE);
    }

    public void Dispose() => Mask.Dispose();
}

public static class Filter
{
    public static void Gauss(VirtualScreen screen, int pixelWidth, int param) => DX.GraphFilter(screen.Texture.ID, DX.DX_GRAPH_FILTER_GAUSS, pixelWidth, param);

    public static void Brightness(VirtualScreen screen, int brightness) => Brightness(screen.Texture, brightness);

    /// <summary>brightness -255 (black) to 255 (white).</summary>
    public static void Brightness(Texture texture, int brightness) => DX.GraphFilter(texture.ID, DX.DX_GRAPH_FILTER_HSB, 0, 0, 0, brightness);
}

public static class AmaotoUtil
{
    /// <summary>
    /// The scale that fits the texture into width; 1 when it already fits, unless enlarge.
    /// </summary>
    public static double GetProperScaleX(Texture texture, int width, bool enlarge = false)
    {
        var w = texture.TextureSize.Width;
        return w > width || enlarge && w > 0 ? (double)width / w : 1.0;
    }

    public static Texture GetScaledTexture(Texture texture, int width, int height)
    {
        var screen = new VirtualScreen(width, height);
        screen.Draw(() => texture.DrawBox(0, 0, width, height));
        return screen.Texture;
    }
}

/// <summary>
/// Renders text to a texture whose size is the text measured with System.Drawing plus the edge.
/// </summary>
public class FontRender(FontFamily fontFamily, int fontSize, int edge, FontStyle fontStyle)
{
    public Color ForeColor { get; set; } = Color.White;
    /// <summary>The edge colour.</summary>
    public Color BackColor { get; set; } = Color.Black;

    public Texture GetTexture(string text)
    {
        using var font = new Font(fontFamily, fontSize, fontStyle, GraphicsUnit.Pixel);
        using var bitmap = new Bitmap(1, 1);
        using var graphics = Graphics.FromImage(bitmap);
        var size = graphics.MeasureString(text, font);
        return new Texture((int)Math.Ceiling(size.Width) + edge * 2, (int)Math.Ceiling(size.Height) + edge * 2);
    }
}
