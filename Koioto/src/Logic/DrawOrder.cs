using Koioto.Plugin;

namespace Koioto.Logic;

/// <summary>
/// Builds a scene's draw calls in the theme's order.
/// </summary>
internal static class DrawOrder
{
    /// <summary>
    /// Each name in order draws the child scenes of that class, and "Plugins" draws every overlay
    /// plugin; children named nowhere in order are not drawn.
    /// </summary>
    internal static List<Action> GetDrawOrder(List<Amaoto.Scene> children, List<KoiotoPlugin> plugins, string[] order)
    {
        var draws = new List<Action>();
        foreach (var name in order)
        {
            if (name == "Plugins") draws.Add(() => plugins.ForEach(p => p.OnDraw()));
            else draws.AddRange(children.Where(c => c.GetType().Name == name).Select(c => (Action)c.Draw));
        }
        return draws;
    }
}
