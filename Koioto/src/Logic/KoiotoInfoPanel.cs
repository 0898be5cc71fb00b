/*
 * Assembles the dialog from Amaoto GUI parts: a column of text images and a close button is set
 * inside a padded container, and the container goes to Koioto.DialogManager with focus on that
 * button, which shows it until the button is clicked.
 */
using Amaoto.GUI;
using Koioto.Support;
using Koioto.Support.GUI;

namespace Koioto.Logic
{
    /// <summary>
    /// The Info dialog: the game's name and the versions of the game and its libraries.
    /// </summary>
    internal static class KoiotoInfoPanel
    {
        internal static void ShowDialog()
        {
            // Dressed like the play options dialog.
            var theme = Koioto.Theme.SongSelect_PlayingOptions;
            var general = Koioto.Theme.General;
            var titleFont = Util.GetFontRenderFromTheme(theme.TitleFont);
            var contentFont = Util.GetFontRenderFromTheme(theme.ContentFont);
            const int padding = 40;

            var closeButton = new Button(Koioto.CommonAssets.SecondaryButton,
                Util.GetFontRenderFromTheme(general.NormalButtonFont, general.SecondaryButtonTextColor).GetTexture(Properties.Common.Close),
                general.NormalButtonSize.Width, general.NormalButtonSize.Height);
            // Closing goes through the same DialogManager that shows the dialog, after the cancel
            // sound.
            closeButton.Clicked += (sender, e) =>
            {
                Koioto.SystemSound.Cancel?.Play(true);
                Koioto.DialogManager.Close();
            };

            var column = new Column([
                new Image(titleFont.GetTexture(Properties.Common.Koioto)),
                new Image(contentFont.GetTexture($"Koioto Ver.{Version.Koioto}")),
                new Image(contentFont.GetTexture($"Amaoto Ver.{Version.Amaoto}")),
                new Image(contentFont.GetTexture($"DxLib Ver.{Version.DxLib}")),
                closeButton], spacing: 20);
            // With the column offset by padding and the container padding wider on each side, the
            // margins are equal: a 300 x 200 column gives a 380 x 280 container.
            column.X = column.Y = padding;
            var container = new Container(column.Width + padding * 2, column.Height + padding * 2, theme.DialogBackgroundColor.GetColor());
            container.Child.Add(column);

            Koioto.DialogManager.Add(new Support.GUI.Dialog(container, true), new GUIFocus(container, child: closeButton));
        }
    }
}
