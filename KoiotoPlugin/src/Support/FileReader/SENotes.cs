/*
 * Ten label kinds; values run 0 to 9 in declaration order.
 */
namespace Koioto.Support.FileReader;

/// <summary>
/// ノーツの下に出す音符文字の種類。
/// </summary>
public enum SENotes
{
    DonBig,
    KaBig,
    DonBigHand,
    KaBigHand,
    BalloonHit,
    PotionBalloonHit,
    HighDon,
    HighKa,
    LowDon,
    LowKa
}
