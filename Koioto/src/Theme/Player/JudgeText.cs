/*
 * Default placement and timing for the judgement text. The text moves from StartPoint to EndPoint,
 * and each has a Single value and two per-player entries. For the second player both points sit
 * 260 lower.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;
using System.Runtime.Versioning;

public class JudgeText
{
    /// <summary>
    /// Compared with EndPoint, the start keeps X 620 and lies 30 higher in Y: 220 against 250 for
    /// the first player, 480 against 510 for the second.
    /// </summary>
    public Player<Point> StartPoint = new Player<Point>()
    {
        Single = new Point()
        {
            X = 620,
            Y = 220
        },
        Multiple =
        [
            new Point()
            {
                // Matches Single, so the first of two players uses the same start as a solo
                // player.
                X = 620,
                Y = 220
            },
            new Point()
            {
                X = 620,
                Y = 480
            }
        ]
    };

    public Player<Point> EndPoint = new Player<Point>()
    {
        Single = new Point()
        {
            X = 620,
            Y = 250
        },
        Multiple =
        [
            new Point()
            {
                // The second player's end, 510, keeps the same 30 gap to its start, 480.
                X = 620,
                Y = 250
            },
            new Point()
            {
                X = 620,
                Y = 510
            }
        ]
    };

    /// <summary>
    /// The fade-out default, 200000, is twice this fade-in value. These are public fields, not
    /// properties.
    /// </summary>
    public int FadeInTime = 100000;
    public int FadeOutTime = 200000;

    /// <summary>
    /// A 200 by 100 cell, anchored at its middle so the cell centres on the Start and End points.
    /// </summary>
    public SplitTexture JudgeTextTexture = new SplitTexture()
    {
        Width = 200,
        Height = 100,
        ReferencePoint = Amaoto.ReferencePoint.MiddleCenter,
    };
}
