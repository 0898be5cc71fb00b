// Replaces the engine library Amaoto: the base of the GUI parts, laid out, hit-tested and rendered into their own screens.
namespace Amaoto.GUI;

public class MouseClickEventArgs(int x, int y) : EventArgs
{
    /// <summary>Where the part was clicked, relative to its top-left corner.</summary>
    public int X { get; } = x;
    public int Y { get; } = y;
}

/// <summary>
/// A rectangle of Width x Height at X, Y relative to its parent (to the screen for the root part).
/// </summary>
public class DrawPart(int width, int height)
{
    private VirtualScreen screen;
    private DrawPart Parent;

    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; protected set; } = width;
    public int Height { get; protected set; } = height;
    public bool Enabled { get; set; } = true;
    public List<DrawPart> Child { get; } = [];

    public int AbsoluteX => (Parent?.AbsoluteX ?? 0) + X;
    public int AbsoluteY => (Parent?.AbsoluteY ?? 0) + Y;

    /// <summary>True for the parts that take clicks.</summary>
    public virtual bool IsFocusable => false;

    public event EventHandler<MouseClickEventArgs> Clicked;

    /// <summary>
    /// What the part renders into, re-made whenever the part's size changes.
    /// </summary>
    public VirtualScreen Screen
    {
        get
        {
            var size = screen?.Texture.TextureSize;
            if (size?.Width != Width || size?.Height != Height)
            {
                screen?.Dispose();
                screen = new VirtualScreen(Width, Height);
            }
            return screen;
        }
    }

    /// <summary>
    /// Lays the children out (their sizes first), and may change this part's size.
    /// </summary>
    protected internal virtual void Layout() => LayoutChildren();

    private void LayoutChildren()
    {
        foreach (var child in Child)
        {
            child.Parent = this;
            child.Layout();
        }
    }

    /// <summary>
    /// A left click inside an enabled, clickable part clicks it; children get input only while this
    /// part is enabled.
    /// </summary>
    public virtual void Update(bool canInput)
    {
        Layout();
        int x = Mouse.X - AbsoluteX, y = Mouse.Y - AbsoluteY;
        if (canInput && Enabled && IsFocusable && Mouse.IsPushed(MouseButton.Left) && x >= 0 && y >= 0 && x < Width && y < Height)
            Click(new MouseClickEventArgs(x, y));
        foreach (var child in Child.ToArray()) child.Update(canInput && Enabled);
    }

    public virtual void Draw()
    {
        Layout();
        Screen.ClearScreen();
        Screen.Draw(() =>
        {
            DrawSelf();
            foreach (var child in Child)
            {
                child.Draw();
                // A disabled part is drawn faded.
                child.Screen.Texture.Opacity = child.Enabled ? 1 : 0.5;
                child.Screen.Texture.Draw(child.X, child.Y);
            }
        });
    }

    /// <summary>
    /// Draws the part's own look, under its children.
    /// </summary>
    protected virtual void DrawSelf() { }

    /// <summary>
    /// Clicks the part at its centre, as the mouse would; nothing happens while it is disabled.
    /// </summary>
    public void Click() => Click(new MouseClickEventArgs(Width / 2, Height / 2));

    protected virtual void Click(MouseClickEventArgs e)
    {
        if (Enabled) Clicked?.Invoke(this, e);
    }

    /// <summary>
    /// Places the children in a row (or a column when vertical), gap pixels apart and centred across.
    /// </summary>
    private protected void Stack(bool vertical, int gap)
    {
        LayoutChildren();
        int along = 0, across = Child.Count == 0 ? 0 : Child.Max(c => vertical ? c.Width : c.Height);
        foreach (var c in Child)
        {
            if (vertical) (c.X, c.Y) = ((across - c.Width) / 2, along);
            else (c.X, c.Y) = (along, (across - c.Height) / 2);
            along += (vertical ? c.Height : c.Width) + gap;
        }
        along = Math.Max(0, along - gap);
        (Width, Height) = vertical ? (across, along) : (along, across);
    }
}

/// <summary>
/// Updates and renders a part, whose screen then serves as its texture.
/// </summary>
public class GUINormalize(DrawPart part)
{
    public void Process(bool canInput)
    {
        part.Update(canInput);
        part.Draw();
    }

    public Texture GetTexture() => part.Screen.GetTexture();
}

public static class LayoutBuilder
{
    /// <summary>
    /// The textures stacked top to bottom, each centred across, on one screen of their size.
    /// </summary>
    public static VirtualScreen Column(Texture[] textures)
    {
        var width = (int)Math.Ceiling(textures.Max(t => t.DrawnWidth));
        var screen = new VirtualScreen(width, (int)Math.Ceiling(textures.Sum(t => t.DrawnHeight)));
        screen.Draw(() =>
        {
            double y = 0;
            foreach (var t in textures)
            {
                t.DrawTopLeft((width - t.DrawnWidth) / 2, y);
                y += t.DrawnHeight;
            }
        });
        return screen;
    }
}
