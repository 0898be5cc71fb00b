/*
 * Helpers that turn theme settings into engine objects: font renderers in the configured font,
 * texture reference point, scale and opacity, easing animators, the top-left offset of GUI parts,
 * digit splitting of a number, and the player's drum key state for this frame.
 * GetFontRenderFromTheme with a StringTexture builds on the overload taking font and colour, then
 * adds the edge colour.
 */
using System.Drawing;
using Amaoto;
using Amaoto.Animation;
using Amaoto.GUI;
using Koioto.Support.Theme;

namespace Koioto.Support;

public static class Util
{
    /// <summary>
    /// テーマの文字設定から、設定のフォントで描く FontRender を作る。
    /// </summary>
    public static FontRender GetFontRenderFromTheme(StringTexture stringTexture)
    {
        var render = GetFontRenderFromTheme(stringTexture.Font, stringTexture.ForeColor);
        // The overload only sets the fore colour, so the edge colour from BackColor is applied
        // here.
        render.BackColor = stringTexture.BackColor.GetColor();
        return render;
    }

    /// <summary>
    /// フォントの大きさ・縁取りと文字色から FontRender を作る。
    /// </summary>
    public static FontRender GetFontRenderFromTheme(Theme.Font font, Theme.Color foreColor)
    {
        // The font family comes from the global Bridge.Settings.Font, not from the theme; the
        // style is always regular.
        return new FontRender(new FontFamily(Bridge.Settings.Font), font.FontSize, font.EdgeSize, FontStyle.Regular)
        {
            ForeColor = foreColor.GetColor(),
        };
    }

    /// <summary>
    /// テーマの基準点・拡大率・不透明度をテクスチャに設定する。テクスチャが null なら何もしない。
    /// </summary>
    public static void SetThemeToTexture(Texture texture, NormalTexture normalTexture)
    {
        // A null texture returns before any property is read.
        if (texture == null) return;
        texture.ReferencePoint = normalTexture.ReferencePoint;
        texture.ScaleX = normalTexture.ScaleX;
        texture.ScaleY = normalTexture.ScaleY;
        texture.Opacity = normalTexture.Opacity;
    }

    /// <summary>
    /// 数の各桁を上の桁から返す。0 なら [0]。
    /// </summary>
    public static int[] GetDigitsFromLong(long value) => [.. Math.Abs(value).ToString().Select(c => c - '0')];

    /// <summary>
    /// フォルダ内の一致するファイルを名前の自然順 (2 が 10 より前) に読み込む。
    /// </summary>
    public static Texture[] GetTexturesFromDirectory(string directory, string searchPattern)
    {
        // テーマのパスは Windows の区切り文字 '\' で書かれているので、この環境の区切り文字に直す。
        return [.. Directory.GetFiles(directory.Replace('\\', Path.DirectorySeparatorChar), searchPattern)
            .OrderBy(f => f.Length).ThenBy(f => f, StringComparer.Ordinal)
            .Select(f => new Texture(f))];
    }

    /// <summary>
    /// 動きの種類に合う Animator を返す。
    /// </summary>
    public static Animator GetAnimator(AnimationType type, int from, int to, int duration) => type switch
    {
        AnimationType.CircularEasingIn => new EaseIn(from, to, duration),
        AnimationType.CircularEasingOut => new EaseOut(from, to, duration),
        AnimationType.BackEasingIn => new EaseInBack(from, to, duration),
        AnimationType.BackEasingOut => new EaseOutBack(from, to, duration),
        _ => new Linear(from, to, duration),
    };

    /// <summary>
    /// テーマの位置・基準点・拡大率で描いたときの、GUI 部品の左上の位置を返す。
    /// </summary>
    public static (int, int) GetProperGUIPosition(NormalTexture normalTexture, DrawPart drawPart)
    {
        // Maps the reference point to the share of the drawn width and height that lies left of
        // and above it. Center, MiddleCenter and any other value fall to the middle (0.5, 0.5).
        var (rateX, rateY) = normalTexture.ReferencePoint switch
        {
            ReferencePoint.TopLeft => (0.0, 0.0),
            ReferencePoint.TopCenter => (0.5, 0.0),
            ReferencePoint.TopRight => (1.0, 0.0),
            ReferencePoint.CenterLeft => (0.0, 0.5),
            ReferencePoint.CenterRight => (1.0, 0.5),
            ReferencePoint.BottomLeft => (0.0, 1.0),
            ReferencePoint.BottomCenter => (0.5, 1.0),
            ReferencePoint.BottomRight => (1.0, 1.0),
            _ => (0.5, 0.5),
        };
        // Subtracts the scaled offset to the reference point. For example, X 640, width 200,
        // ScaleX 1.5 and TopCenter give 640 - (int)(200 * 1.5 * 0.5) = 490. The int cast truncates
        // toward zero.
        return (normalTexture.X - (int)(drawPart.Width * normalTexture.ScaleX * rateX),
            normalTexture.Y - (int)(drawPart.Height * normalTexture.ScaleY * rateY));
    }

    /// <summary>
    /// プレイヤーの太鼓のキーを [左ドン, 右ドン, 左カッ, 右カッ] の順に、このフレームに押されたかとキーコードの組で返す。
    /// </summary>
    public static (bool, int)[] GetTaikoKeyState(int player)
    {
        // Reads the key codes from the player's entry in the playing-key settings.
        var keys = Bridge.Settings.PlayingKeys.GetPlayer(player);
        // IsPushed is true only on the frame the key goes down, not while it is held; index 0 is
        // left Don and index 3 is right Ka.
        return [.. new[] { keys.LeftDon, keys.RightDon, keys.LeftKa, keys.RightKa }.Select(k => (Key.IsPushed(k), k))];
    }
}
