using DxLibDLL;
using Koioto.Support.GUI;

namespace Koioto.Logic;

/// <summary>
/// Shows one GUI dialog at a time over a dimmed screen and gives it the input: while DialogShowing,
/// the scenes below ignore keys and clicks.
/// </summary>
internal class DialogManager : Amaoto.Scene
{
    private Support.GUI.Dialog Dialog;
    private GUIFocus Focus;
    // The dialog takes input from the frame after it opened, so the key or click that opened it
    // does not also press one of its buttons.
    private bool Opening;

    internal bool DialogShowing => Dialog != null;

    /// <summary>
    /// Shows the dialog in place of any other; the cancel key closes it when the dialog allows.
    /// </summary>
    internal void Add(Support.GUI.Dialog dialog, GUIFocus focus)
    {
        dialog.Canceled += (sender, e) => Close();
        (Dialog, Focus, Opening) = (dialog, focus, true);
    }

    internal void Close()
    {
        (Dialog, Focus) = (null, null);
    }

    public override void Update()
    {
        var canInput = !Opening;
        Opening = false;
        Dialog?.Update(canInput);
        if (canInput) Focus?.Update();
        base.Update();
    }

    public override void Draw()
    {
        if (DialogShowing)
        {
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, 128);
            DX.DrawBox(0, 0, Koioto.Theme.General.Width, Koioto.Theme.General.Height, DX.GetColor(0, 0, 0), DX.TRUE);
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
            Dialog.Draw();
            Focus?.Draw();
        }
        base.Draw();
    }
}
