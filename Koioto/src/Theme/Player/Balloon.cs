/*
 * Default layout for the drum-roll balloon counter: digit textures, the background behind them,
 * and two tuning numbers. Each layout value is a Player pair: a Single value and a Multiple list
 * with one entry per player. The second entry in each list keeps X and moves Y down by 800. All
 * members have public setters, so these values are only the starting point for a theme.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;
using System.Drawing;
using System.Runtime.Versioning;

public class Balloon
{
    /// <summary>
    /// An array holding one Player&lt;NumberTexture&gt;. Property initializers run per instance, so
    /// each Balloon gets its own array and textures and changing one theme does not touch another.
    /// </summary>
    public Player<NumberTexture>[] RollTexture { get; set; } = new Player<NumberTexture>[]
    {
        new Player<NumberTexture>()
        {
            // Single copies the first Multiple entry exactly. Spacing is 80 on X and 0 on Y, so
            // repeated digits spread only horizontally, and the 130 by 130 digit box is larger
            // than that 80 step.
            Single = new NumberTexture()
            {
                X = 450,
                Y = 224,
                Width = 130,
                Height = 130,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 80,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // The second player's digits use Y 1024 instead of 224, a shift of 800 with
                    // the same X and size.
                    X = 450,
                    Y = 224,
                    Width = 130,
                    Height = 130,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 80,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 450,
                    Y = 1024,
                    Width = 130,
                    Height = 130,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 80,
                        Y = 0,
                    }
                }
            ]
        }
    };

    /// <summary>
    /// The background sits 70 right of and 26 below the digit anchor (520,250 against 450,224). The
    /// second player again shifts by 800 on Y.
    /// </summary>
    public Player<NormalTexture> RollBackground { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture()
        {
            X = 520,
            Y = 250,
            ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
        },
        Multiple = [
            new NormalTexture()
            {
                // Multiple[0] repeats Single, so a one-entry layout and the first of two look the
                // same.
                X = 520,
                Y = 250,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
            },
            new NormalTexture()
            {
                X = 520,
                Y = 1050,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
            }
        ]
    };

    /// <summary>
    /// Keeps the default of 80, a plain int with no range check.
    /// </summary>
    public int PoppingDistance { get; set; } = 80;
    /// <summary>
    /// Uses the same time unit as the other timing fields in these theme classes; the default is
    /// 100000.
    /// </summary>
    public int NumberJumpingTime { get; set; } = 100000;
}
