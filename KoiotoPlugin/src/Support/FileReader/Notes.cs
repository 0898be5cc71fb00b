namespace Koioto.Support.FileReader;

/// <summary>
/// ノーツの種類。Don から KaBig までが叩いて判定するノーツで、その範囲にはこの 4 つだけが入る。
/// Roll は大きい連打、SmallRoll は小さい連打。
/// </summary>
public enum Notes
{
    None,
    Don,
    Ka,
    DonBig,
    KaBig,
    Roll,
    SmallRoll,
    Balloon,
    DonBigHand,
    KaBigHand,
    PotionBalloon
}
