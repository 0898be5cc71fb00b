/*
 * Loads every theme section once, when a ThemeLoader is constructed. Each property initializer
 * runs in declaration order and calls Load with the property's own name, which becomes the JSON
 * file name in the theme folder. Bridge.Init must have run first, because Load reads
 * Bridge.ThemeDir; while that is still null, Directory.Exists returns false and the first
 * initializer throws. A missing file yields that class's defaults through ConfigManager, so only
 * the folder itself is required.
 */
using Koioto.Support;

namespace Koioto
{
    /// <summary>
    /// Loads the theme: each part reads the file named after its property (Theme\General.json, ...)
    /// over its class's defaults when the file exists. Throws when the theme folder is missing or a
    /// file cannot be read.
    /// </summary>
    public class ThemeLoader
    {
        public Theme.General General { get; } = Load<Theme.General>(nameof(General));
        public Theme.DrawOrder DrawOrder { get; } = Load<Theme.DrawOrder>(nameof(DrawOrder));

        /// <summary>
        /// Player, Result, SongPrepare and SongSelect parts keep the underscore in the file name
        /// and all sit directly in the theme folder: Player_Lane reads Theme\Player_Lane.json, not
        /// a file in a subfolder.
        /// </summary>
        public Theme.Player.Lane Player_Lane { get; } = Load<Theme.Player.Lane>(nameof(Player_Lane));
        public Theme.Player.Balloon Player_Roll { get; } = Load<Theme.Player.Balloon>(nameof(Player_Roll));
        public Theme.Player.Score Player_Score { get; } = Load<Theme.Player.Score>(nameof(Player_Score));
        public Theme.Player.SectionSwitch Player_SectionSwitch { get; } = Load<Theme.Player.SectionSwitch>(nameof(Player_SectionSwitch));
        public Theme.Player.SongTitle Player_SongTitle { get; } = Load<Theme.Player.SongTitle>(nameof(Player_SongTitle));
        public Theme.Player.Notes Player_Notes { get; } = Load<Theme.Player.Notes>(nameof(Player_Notes));
        public Theme.Player.Combo Player_Combo { get; } = Load<Theme.Player.Combo>(nameof(Player_Combo));
        public Theme.Player.JudgeText Player_JudgeText { get; } = Load<Theme.Player.JudgeText>(nameof(Player_JudgeText));
        public Theme.Player.GoGoSplash Player_GoGoSplash { get; } = Load<Theme.Player.GoGoSplash>(nameof(Player_GoGoSplash));
        public Theme.Player.LaneFlash Player_LaneFlash { get; } = Load<Theme.Player.LaneFlash>(nameof(Player_LaneFlash));

        public Theme.Result.AlbumArt Result_AlbumArt { get; } = Load<Theme.Result.AlbumArt>(nameof(Result_AlbumArt));
        public Theme.Result.InfoPanel Result_InfoPanel { get; } = Load<Theme.Result.InfoPanel>(nameof(Result_InfoPanel));
        public Theme.Result.ScorePanel Result_ScorePanel { get; } = Load<Theme.Result.ScorePanel>(nameof(Result_ScorePanel));

        public Theme.SongPrepare.SongInfo SongPrepare_SongInfo { get; } = Load<Theme.SongPrepare.SongInfo>(nameof(SongPrepare_SongInfo));

        public Theme.SongSelect.PlayingOptions SongSelect_PlayingOptions { get; } = Load<Theme.SongSelect.PlayingOptions>(nameof(SongSelect_PlayingOptions));
        public Theme.SongSelect.SelectCourse SongSelect_SelectCourse { get; } = Load<Theme.SongSelect.SelectCourse>(nameof(SongSelect_SelectCourse));
        public Theme.SongSelect.SongItem SongSelect_SongItem { get; } = Load<Theme.SongSelect.SongItem>(nameof(SongSelect_SongItem));
        public Theme.SongSelect.InfoPanel SongSelect_InfoPanel { get; } = Load<Theme.SongSelect.InfoPanel>(nameof(SongSelect_InfoPanel));

        /// <summary>
        /// The folder check repeats for each property initializer. The new() constraint lets
        /// ConfigManager build defaults when the file is absent.
        /// </summary>
        private static T Load<T>(string name) where T : new()
        {
            if (!Directory.Exists(Bridge.ThemeDir))
            {
                throw new DirectoryNotFoundException(Bridge.ThemeDir);
            }
            // nameof(General) gives "General", so the path becomes ThemeDir\General.json.
            return ConfigManager.GetConfig<T>(Path.Combine(Bridge.ThemeDir, name + ".json"));
        }
    }
}
