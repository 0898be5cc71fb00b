namespace Koioto.Support;

/// <summary>
/// 1 人プレイ用の値と、複数人プレイ用のプレイヤーごとの値の組。
/// </summary>
public class Player<T>
{
    public T Single { get; set; }

    public T[] Multiple { get; set; } = [];

    /// <summary>
    /// 1 人プレイなら Single を、複数人なら Multiple[player] を返す。Multiple にその番号がなければ Single で代用する。
    /// </summary>
    public T GetPlayer(int player)
    {
        if ((Bridge.Settings?.Player ?? 1) > 1 && Multiple != null && player < Multiple.Length)
        {
            return Multiple[player];
        }
        return Single;
    }
}
