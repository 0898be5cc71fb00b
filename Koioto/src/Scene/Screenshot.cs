/*
 * Draws a white full-screen flash that fades from alpha 160 to 0. Flash starts or restarts the
 * fade, Update advances it, and Draw paints it only until the animator reports finished.
 */
using Amaoto.Animation;
using DxLibDLL;

namespace Koioto.Scene;

/// <summary>
/// A short white flash over the screen after a screenshot was taken.
/// </summary>
internal class Screenshot : Amaoto.Scene
{
    private Animator Animator;

    internal void Flash()
    {
        Animator = new EaseOut(160, 0, 300000);
        Animator.Start();
    }

    public override void Update()
    {
        Animator?.Tick();
        base.Update();
    }

    public override void Draw()
    {
        if (Animator != null && !Animator.IsFinished())
        {
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, (int)Animator.GetAnimation());
            DX.DrawBox(0, 0, Koioto.Theme.General.Width, Koioto.Theme.General.Height, DX.GetColor(255, 255, 255), DX.TRUE);
            // Resetting the blend mode keeps whatever draws next from being drawn translucent.
            DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        }
        base.Draw();
    }
}
