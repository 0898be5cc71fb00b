namespace Koioto.Support.Theme;

/// <summary>
/// 動きの種類。Util.GetAnimator で Animator にする。
/// </summary>
public enum AnimationType
{
    Linear,
    CircularEasingIn,
    CircularEasingOut,
    BackEasingIn,
    BackEasingOut
}
