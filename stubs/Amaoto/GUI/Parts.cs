// Replaces the engine library Amaoto: the layout parts (container, centring, image, button, row, column, scroller).
using DxLibDLL;

namespace Amaoto.GUI;

/// <summary>
/// A box of one colour; its children keep their own X, Y.
/// </summary>
public class Container(int width, int height, System.Drawing.Color color) : DrawPart(width, height)
{
    protected override void DrawSelf()
    {
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, color.A);
        DX.DrawBox(0, 0, Width, Height, DX.GetColor(color.R, color.G, color.B), DX.TRUE);
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
    }
}

/// <summary>
/// Centres its child in a box as wide as from (or dimensionFillWidth) and as tall as to; a size
/// not given is the child's.
/// </summary>
public class Center : DrawPart
{
    private readonly int? BoxWidth, BoxHeight;

    public Center(DrawPart child, int? from = null, int? to = null, int? dimensionFillWidth = null) : base(0, 0)
    {
        Child.Add(child);
        (BoxWidth, BoxHeight) = (from ?? dimensionFillWidth, to);
        Layout();
    }

    protected internal override void Layout()
    {
        base.Layout();
        var child = Child[0];
        (Width, Height) = (BoxWidth ?? child.Width, BoxHeight ?? child.Height);
        (child.X, child.Y) = ((Width - child.Width) / 2, (Height - child.Height) / 2);
    }
}

/// <summary>
/// A texture, as large as its scaled size.
/// </summary>
public class Image : DrawPart
{
    private Texture Texture;

    public Image(Texture texture) : base(0, 0) => ChangeImage(texture);

    public void ChangeImage(Texture texture)
    {
        Texture = texture;
        (Width, Height) = ((int)Math.Ceiling(texture.DrawnWidth), (int)Math.Ceiling(texture.DrawnHeight));
    }

    protected override void DrawSelf() => Texture.DrawTopLeft(0, 0);
}

/// <summary>
/// The background stretched over the button with the content centred on it. Without a height
/// the button is as tall as the background texture.
/// </summary>
public class Button(Texture background, Texture content, int width, int height = -1)
    : DrawPart(width, height < 0 ? background.TextureSize.Height : height)
{
    internal Texture Background { get; set; } = background;
    private Texture Content = content;

    public override bool IsFocusable => true;

    public void ChangeContent(Texture content) => Content = content;

    protected override void DrawSelf()
    {
        Background.DrawBox(0, 0, Width, Height);
        Content.DrawTopLeft((Width - Content.DrawnWidth) / 2, (Height - Content.DrawnHeight) / 2);
    }
}

/// <summary>
/// Its parts left to right, padding + interval pixels apart, centred vertically.
/// </summary>
public class Row : DrawPart
{
    private readonly int Gap;

    public Row(params DrawPart[] parts) : this(parts, 0, 0) { }

    public Row(DrawPart[] parts, int padding = 0, int interval = 0) : base(0, 0)
    {
        Child.AddRange(parts);
        Gap = padding + interval;
        Layout();
    }

    protected internal override void Layout() => Stack(false, Gap);
}

/// <summary>
/// Its parts top to bottom, padding + spacing pixels apart, centred horizontally.
/// </summary>
public class Column : DrawPart
{
    private readonly int Gap;

    public Column(params DrawPart[] parts) : this(parts, 0, 0) { }

    public Column(DrawPart part1, DrawPart part2, DrawPart part3, DrawPart part4, DrawPart part5, int spacing)
        : this([part1, part2, part3, part4, part5], 0, spacing) { }

    public Column(DrawPart[] parts, int padding = 0, int spacing = 0) : base(0, 0)
    {
        Child.AddRange(parts);
        Gap = padding + spacing;
        Layout();
    }

    protected internal override void Layout() => Stack(true, Gap);
}

/// <summary>
/// A fixed viewport that clips its children. Wheel scrolling (defaultV pixels a notch, sped up by
/// vMultiple, eased over hMin to hMax µs) has no input here: the DxLib stand-in has no wheel.
/// </summary>
public class Scroller : DrawPart
{
    public Scroller(int width, int height, int defaultV = 60, double vMultiple = 1, int hMax = 0, int hMin = 0) : base(width, height) { }
}
