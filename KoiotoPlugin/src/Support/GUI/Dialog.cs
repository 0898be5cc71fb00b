/*
 * Keeps its content container centred on the draw screen each frame and passes input through to
 * it. When cancelling is allowed and the cancel key is pushed, it plays the cancel sound and
 * raises Canceled. Draw renders the content, then draws its screen texture at the centred spot.
 */
using Amaoto;
using Amaoto.GUI;
using DxLibDLL;

namespace Koioto.Support.GUI;

/// <summary>
/// 画面の中央に出す GUI のダイアログ。
/// </summary>
public class Dialog
{
    public Dialog(Container content, bool closeByCancel)
    {
        Content = content;
        CloseByCancel = closeByCancel;
    }

    public Container Content { get; }

    /// <summary>
    /// キャンセルキーで閉じられるか。
    /// </summary>
    public bool CloseByCancel { get; }

    /// <summary>
    /// CloseByCancel のときにキャンセルキーが押された。閉じるのは受け取った側。
    /// </summary>
    public event EventHandler Canceled;

    public void Update(bool canInput)
    {
        DX.GetDrawScreenSize(out var width, out var height);
        // Integer division: a 1920-wide screen and 700-wide content give X 610.
        Content.X = (width - Content.Width) / 2;
        Content.Y = (height - Content.Height) / 2;
        Content.Update(canInput);
        if (canInput && CloseByCancel && Key.IsPushed(Bridge.Settings.KeyInput.Cancel))
        {
            Bridge.SystemSound?.Cancel?.Play(true);
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Draw()
    {
        Content.Draw();
        Content.Screen.GetTexture().Draw(Content.X, Content.Y);
    }
}
