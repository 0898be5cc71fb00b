/*
 * Default GoGo splash settings: one animation duration and the anchor points it uses.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support.Theme;
using System.Runtime.Versioning;

public class GoGoSplash
{
    public int AnimationTime { get; set; } = 1000000;
    
    /// <summary>
    /// Five points 380 apart, from X 200 to 1720, all at Y 1080. The middle point, 960, is the
    /// midpoint of 200 and 1720, so the set is symmetric.
    /// </summary>
    public Point[] Points { get; set; } =
    [
        new Point() { X = 200, Y = 1080 },
        new Point() { X = 580, Y = 1080 },
        new Point() { X = 960, Y = 1080 },
        new Point() { X = 1340, Y = 1080 },
        new Point() { X = 1720, Y = 1080 }
    ];
}
