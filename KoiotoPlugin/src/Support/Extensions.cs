using Koioto.Support.FileReader;

namespace Koioto.Support;

public static class Extensions
{
    /// <summary>
    /// 大きいノーツ (大音符・大連打・両手音符) か。
    /// </summary>
    public static bool IsBig(this Notes notes) => notes is Notes.DonBig or Notes.KaBig or Notes.Roll or Notes.DonBigHand or Notes.KaBigHand;

    /// <summary>
    /// コンボが続く判定か (Excellent より良い判定)。
    /// </summary>
    public static bool IsComboContinuable(this Judge judge) => judge < Judge.Excellent;
}
