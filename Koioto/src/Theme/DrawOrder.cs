namespace Koioto.Theme;

/// <summary>
/// Draw order of each scene's children by class name, first drawn first; "Plugins" marks where the
/// overlay plugins draw. A child whose name is missing is not drawn.
/// </summary>
public class DrawOrder
{
    public string[] Player { get; set; } =
    [
        "Background", "LaneFlash", "JudgeCircle", "Notes", "NoteBump", "NoteHit", "JudgeText", "Cover", "MiniTaiko", "Combo",
        "Score", "Roll", "Balloon", "NoteFly", "GoGoSplash", "SongTitle", "SectionSwitch", "MeasuresInfo", "Escape", "Plugins",
    ];

    public string[] SongSelect { get; set; } = ["Background", "SongItems", "AlbumArt", "InfoPanel", "SongPreview", "ToolButtons", "AppBar", "Plugins"];

    public string[] Result { get; set; } = ["Background", "AlbumArt", "InfoPanel", "ScorePanel", "AppBar", "Plugins"];
}
