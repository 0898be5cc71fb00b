/*
 * Moves a focus among the enabled, focusable parts under a root DrawPart and clicks the focused
 * part on the decide key. Update reads Bridge.Settings.KeyInput, and Draw outlines Focused with
 * Bridge.CommonAssets.Focus, so both need Bridge.Init first. The candidate list is rebuilt from
 * the tree on every move, so parts added or disabled later are picked up.
 */
using Amaoto;
using Amaoto.GUI;

namespace Koioto.Support.GUI;

/// <summary>
/// キーで GUI 部品を選んで押すためのフォーカス。
/// </summary>
public class GUIFocus
{
    private readonly DrawPart Root;

    /// <summary>
    /// child を、なければ最初に押せる部品をフォーカスする。
    /// </summary>
    public GUIFocus(DrawPart root, DrawPart child = null)
    {
        Root = root;
        // With no focusable part, Focused stays null, and Update and Draw then do nothing beyond
        // reading keys.
        Focused = child ?? GetFocusables(root).FirstOrDefault();
    }

    public DrawPart Focused { get; private set; }

    /// <summary>
    /// 上下左右キーでその向きのいちばん近い部品に移り、決定キーで押す。
    /// </summary>
    public void Update()
    {
        var keys = Bridge.Settings.KeyInput;
        if (Key.IsPushed(keys.Up)) Move(0, -1);
        if (Key.IsPushed(keys.Down)) Move(0, 1);
        if (Key.IsPushed(keys.Left)) Move(-1, 0);
        if (Key.IsPushed(keys.Right)) Move(1, 0);
        if (Key.IsPushed(keys.Decide)) Focused?.Click();
    }

    /// <summary>
    /// フォーカスしている部品を枠で囲む。
    /// </summary>
    public void Draw()
    {
        if (Focused == null) return;
        Bridge.CommonAssets.Focus?.Draw(Focused.AbsoluteX, Focused.AbsoluteY, Focused.Width, Focused.Height);
    }

    private void Move(int dx, int dy)
    {
        if (Focused == null) return;
        // Example, moving right from center (100,100): a part at (300,100) scores 200 + 0*2 = 200,
        // and one at (150,160) scores 50 + 60*2 = 170. If only the first shares the row, it still
        // wins, because the overlap test sorts before the score. Along > 0 also drops Focused
        // itself.
        var (x, y) = GetCenter(Focused);
        // 向きに沿った距離が正の部品から、同じ行 (列) に重なるものを先に、横へのずれを重く見て選ぶ。
        var next = GetFocusables(Root)
            .Select(p => (Part: p, Center: GetCenter(p)))
            .Select(p => (p.Part, Along: (p.Center.X - x) * dx + (p.Center.Y - y) * dy, Across: Math.Abs((p.Center.X - x) * dy + (p.Center.Y - y) * dx)))
            .Where(p => p.Along > 0)
            .OrderBy(p => Overlaps(p.Part, Focused, dx != 0) ? 0 : 1)
            .ThenBy(p => p.Along + p.Across * 2)
            .Select(p => p.Part)
            .FirstOrDefault();
        if (next == null) return;
        Focused = next;
        Bridge.SystemSound?.Select?.Play(true);
    }

    /// <summary>
    /// Half-open overlap test: the ranges 0-50 and 50-100 only touch, so they count as not
    /// overlapping.
    /// </summary>
    private static bool Overlaps(DrawPart a, DrawPart b, bool vertically) => vertically
        ? a.AbsoluteY < b.AbsoluteY + b.Height && b.AbsoluteY < a.AbsoluteY + a.Height
        : a.AbsoluteX < b.AbsoluteX + b.Width && b.AbsoluteX < a.AbsoluteX + a.Width;

    private static (int X, int Y) GetCenter(DrawPart part) => (part.AbsoluteX + part.Width / 2, part.AbsoluteY + part.Height / 2);

    /// <summary>
    /// Walks depth-first, parent before children. A disabled part hides its whole subtree, while a
    /// focusable part's children are still searched.
    /// </summary>
    private static IEnumerable<DrawPart> GetFocusables(DrawPart part)
    {
        foreach (var child in part.Child.Where(c => c.Enabled))
        {
            if (child.IsFocusable) yield return child;
            foreach (var descendant in GetFocusables(child)) yield return descendant;
        }
    }
}
