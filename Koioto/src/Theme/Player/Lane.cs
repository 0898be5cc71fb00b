/*
 * Default lane geometry: the lane width, the lane base texture and a cover texture. For the second
 * player, each Player pair moves both down by 260 (280 to 540).
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;
using System.Runtime.Versioning;

public class Lane
{
    /// <summary>
    /// With Base at X 468, a lane this wide ends at X 1892.
    /// </summary>
    public int Width { get; set; } = 1424;

    /// <summary>
    /// No ReferencePoint is set here, so the texture type's own default anchor applies.
    /// </summary>
    public Player<NormalTexture> Base { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture
        {
            X = 468,
            Y = 280
        },
        Multiple =
        [
            new NormalTexture
            {
                // The same as Single, which keeps one-player and first-of-two layouts identical.
                X = 468,
                Y = 280
            },
            new NormalTexture
            {
                X = 468,
                Y = 540
            }
        ]
    };

    /// <summary>
    /// The cover starts at X 0 on the same rows as Base, so it covers the area left of the lane
    /// start.
    /// </summary>
    public Player<NormalTexture> Cover { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture
        {
            X = 0,
            Y = 280
        },
        Multiple =
        [
            new NormalTexture
            {
                // Multiple[0] matches Single, and the second entry below uses the same 260 step as
                // Base.
                X = 0,
                Y = 280
            },
            new NormalTexture
            {
                X = 0,
                Y = 540
            }
        ]
    };
}
