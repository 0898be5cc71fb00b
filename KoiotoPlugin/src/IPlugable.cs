namespace Koioto.Plugin;
/// <summary>
/// Koioto用のプラグインとして読み込まれるために必要なメンバーを宣言します。
/// </summary>
public interface IPlugable
{
    /// <summary>
    /// プラグインの表示名。
    /// </summary>
    string Name { get; }
    /// <summary>
    /// プラグイン製作者名（複数人でも可）。
    /// </summary>
    string[] Creator { get; }
    /// <summary>
    /// プラグインの説明文。
    /// </summary>
    string Description { get;} 
    /// <summary>
    /// プラグインのバージョン。
    /// </summary>
    string Version { get; }
}
