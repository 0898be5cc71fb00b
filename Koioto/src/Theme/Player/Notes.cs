namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;

/// <summary>
/// The note lane: where notes are judged, their sheets and speed, and the effects around the judge
/// point. The second player's lane is 260 below the first, as in Lane.
/// </summary>
public class Notes
{
    /// <summary>
    /// Centre of the judge circle, which a note reaches at its time.
    /// </summary>
    public Player<NormalTexture> JudgePoint { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture { X = 600, Y = 390, ReferencePoint = Amaoto.ReferencePoint.Center },
        Multiple =
        [
            new NormalTexture { X = 600, Y = 390, ReferencePoint = Amaoto.ReferencePoint.Center },
            new NormalTexture { X = 600, Y = 650, ReferencePoint = Amaoto.ReferencePoint.Center }
        ]
    };

    /// <summary>
    /// Pixels a note moves in one beat at scroll speed 1; a 4/4 measure is 1200 wide.
    /// </summary>
    public int BeatWidth { get; set; } = 300;

    /// <summary>
    /// Notes.png: one cell per note type in the order of the Notes enum (None blank), then the small
    /// roll's body and end, then the big roll's body and end.
    /// </summary>
    public SplitTexture Note { get; set; } = new SplitTexture { Width = 130, Height = 130, ReferencePoint = Amaoto.ReferencePoint.Center };

    /// <summary>
    /// SENotes.png: one cell per SENotes value, drawn SENoteY below the note.
    /// </summary>
    public SplitTexture SENote { get; set; } = new SplitTexture { Width = 130, Height = 40, ReferencePoint = Amaoto.ReferencePoint.TopCenter };

    public int SENoteY { get; set; } = 75;

    /// <summary>
    /// Duration of the note hit, note bump and mini taiko flashes.
    /// </summary>
    public int EffectTime { get; set; } = 200000;

    /// <summary>
    /// Where a hit note flies to from the judge point, in NoteFlyTime.
    /// </summary>
    public Player<Point> NoteFlyEnd { get; set; } = new Player<Point>()
    {
        Single = new Point { X = 1800, Y = 180 },
        Multiple = [new Point { X = 1800, Y = 180 }, new Point { X = 1800, Y = 1000 }]
    };

    public int NoteFlyTime { get; set; } = 400000;

    public Player<NormalTexture> MiniTaiko { get; set; } = new Player<NormalTexture>()
    {
        Single = new NormalTexture { X = 370, Y = 390, ReferencePoint = Amaoto.ReferencePoint.Center },
        Multiple =
        [
            new NormalTexture { X = 370, Y = 390, ReferencePoint = Amaoto.ReferencePoint.Center },
            new NormalTexture { X = 370, Y = 650, ReferencePoint = Amaoto.ReferencePoint.Center }
        ]
    };

    /// <summary>
    /// The measure and time shown while play is stopped, above the first lane.
    /// </summary>
    public NormalTexture MeasuresInfo { get; set; } = new NormalTexture { X = 468, Y = 276, ReferencePoint = Amaoto.ReferencePoint.BottomLeft };

    public StringTexture MeasuresInfoFont { get; set; } = new StringTexture()
    {
        Font = new Font { FontSize = 28, EdgeSize = 4 },
        ForeColor = new Color { Red = 255, Green = 255, Blue = 255 },
    };
}
