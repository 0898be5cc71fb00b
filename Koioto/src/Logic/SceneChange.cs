namespace Koioto.Logic;

/// <summary>
/// Changes scenes behind the cover of Koioto.SceneChanger.
/// </summary>
internal static class SceneChange
{
    /// <summary>
    /// Covers the screen from (x, y), runs onLoad in the background while the via scenes show in
    /// turn, then uncovers on the to scene. See Scene.SceneChanger.
    /// </summary>
    internal static void Change(int x, int y, Action onLoad, Amaoto.Scene from, Amaoto.Scene to, params Amaoto.Scene[] via)
    {
        Koioto.SceneChanger.Start(x, y, onLoad, from, to, via);
    }
}
