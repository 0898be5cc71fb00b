/*
 * Default score panel layout. MainAt and SubAt build a new digit strip for each slot, so no two
 * slots share an object, and only the y value changes between players.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;

/// <summary>
/// Score panel: Main and Sub are right-aligned digit strips of 0 to 9, for the main score and the
/// roll (sub) score.
/// </summary>
public class Score
{
    public Player<NormalTexture> Base { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture(),
        Multiple = [new NormalTexture(), new NormalTexture()]
    };

    /// <summary>
    /// The second slot is 260 lower (250 to 510). BottomRight puts the strip's right edge at x 440
    /// and its bottom at the given y.
    /// </summary>
    public Player<NumberTexture> Main { get; set; } = new Player<NumberTexture>()
    {
        Single = MainAt(250),
        Multiple = [MainAt(250), MainAt(510)]
    };

    public Player<NumberTexture> Sub { get; set; } = new Player<NumberTexture>()
    {
        Single = SubAt(270),
        Multiple = [SubAt(270), SubAt(530)]
    };

    private static NumberTexture MainAt(int y) => new NumberTexture
    {
        X = 440, Y = y, Width = 30, Height = 40, ReferencePoint = Amaoto.ReferencePoint.BottomRight,
        Spacing = new Point { X = 26, Y = 0 }
    };

    /// <summary>
    /// Sub's top edge at 270 sits 20 below Main's bottom at 250, so the smaller roll digits hang
    /// under the main score.
    /// </summary>
    private static NumberTexture SubAt(int y) => new NumberTexture
    {
        X = 440, Y = y, Width = 20, Height = 30, ReferencePoint = Amaoto.ReferencePoint.TopRight,
        Spacing = new Point { X = 18, Y = 0 }
    };
}
