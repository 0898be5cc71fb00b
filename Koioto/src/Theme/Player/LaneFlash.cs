/*
 * Default lane flash texture position and flash duration. The position is split into Single and
 * per-player values like the other lane settings, again with a 260 Y step for player two.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;
using System.Runtime.Versioning;

public class LaneFlash
{
    /// <summary>
    /// Anchored TopLeft at X 496, 28 to the right of Lane.Base's X 468, on the same rows 280 and
    /// 540.
    /// </summary>
    public Player<NormalTexture> LaneFlashTexture { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture
        {
            X = 496,
            Y = 280,
            ReferencePoint = Amaoto.ReferencePoint.TopLeft,
        },
        Multiple =
        [
            new NormalTexture
            {
                // Repeats Single for the first of two players.
                X = 496,
                Y = 280,
                ReferencePoint = Amaoto.ReferencePoint.TopLeft,
            },
            new NormalTexture
            {
                X = 496,
                Y = 540,
                ReferencePoint = Amaoto.ReferencePoint.TopLeft,
            }
        ]
    };

    /// <summary>
    /// The default is 200000, the same as JudgeText's fade-out.
    /// </summary>
    public int FlashingTime { get; set; } = 200000;
}
