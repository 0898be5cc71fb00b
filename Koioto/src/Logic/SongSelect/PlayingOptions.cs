/*
 * Builds the modal playing-options dialog shown from song select and pushes it onto the dialog
 * manager. ShowDialog sizes the dialog from the theme and builds a title, a tab control and a
 * close button. It asks GenerateOptions for one scrollable page per option set: a single-play page
 * always, plus one per player when more than one player is configured. Each page's controls write
 * straight into the PlayingOption object they were given, so changes take effect as they are made
 * and there is no apply step.
 */
using System;
using System.Drawing;
using System.IO;
using Amaoto;
using Amaoto.GUI;
using static Koioto.Support.Bridge;
using Koioto.Support.GUI;
using Koioto.Theme;

using Image = Amaoto.GUI.Image;
using Util = Koioto.Support.Util;

namespace Koioto.Logic.SongSelect {
    internal static class PlayingOptions {
        /// <summary>
        /// Scroll speed moves in tenths between 0.1 and 10.0.
        /// </summary>
        private static readonly decimal ScrollMin = 0.1m;
        private static readonly decimal ScrollMax = 10.0m;
        private static readonly decimal ScrollStep = 0.1m;

        /// <summary>
        /// Opens the dialog; callers rely on DialogManager.Close, wired to the close button, to
        /// dismiss it.
        /// </summary>
        internal static void ShowDialog() {
            var theme = Koioto.Theme.SongSelect_PlayingOptions;
            var General = Koioto.Theme.General;
            const int DialogMaxWidth = 1150;
            const int DialogMaxHeight = 875;

            // Keeps a 50 px horizontal margin on small screens and otherwise caps at 1150, e.g.
            // theme width 1920 gives 1150 while 1024 gives 974; the height uses a 25 px margin, so
            // 1080 gives 875 and 720 gives 695.
            int width = General.Width > DialogMaxWidth + 50 ? DialogMaxWidth : General.Width - 50;
            int height = General.Height > DialogMaxHeight + 25 ? DialogMaxHeight : General.Height - 25;
            var TitleRender = Util.GetFontRenderFromTheme(theme.TitleFont);
            var ContentRender = Util.GetFontRenderFromTheme(theme.ContentFont);

            var dialog = new Container(width, height, theme.DialogBackgroundColor.GetColor());
            var title = new Center(new Image(TitleRender.GetTexture(Properties.PlayingOptions.Title)), from: width);
            var closeTexture = Util.GetFontRenderFromTheme(General.NormalButtonFont, General.SecondaryButtonTextColor);
            var closeButton = new Button(
                CommonAssets.SecondaryButton,
                closeTexture.GetTexture(Properties.Common.Close),
                General.NormalButtonSize.Width,
                General.NormalButtonSize.Height);
            closeButton.Clicked += (sender, e) => {
                SystemSound.Cancel?.Play(true);
                Koioto.DialogManager.Close();
            };

            // emptyH is the space left for the tab control after the title and close button;
            // innerH further removes the tab buttons so each page fits below them.
            int emptyH = height - title.Height - closeButton.Height;
            int innerH = emptyH - theme.TabButtonSize.Height;

            // childs and tabs are filled in the same order so the i-th tab label selects the i-th
            // page.
            var childs = new System.Collections.Generic.List<DrawPart>();
            var tabs = new System.Collections.Generic.List<string>();
            childs.Add(GenerateOptions(Settings.PlayingOption.Single, width, innerH,
                theme.TabPadding, ContentRender,
                new Size(width, theme.TabItemHeight),
                Properties.PlayingOptions.ForSingle));
            tabs.Add(Properties.PlayingOptions.SingleButton);
            // With exactly one player only the single-play page exists; with more, the multi pages
            // are appended after it, labelled 1..Player.
            if (Settings.Player > 1) {
                for (int i = 0; i < Settings.Player; i++) {
                    childs.Add(GenerateOptions(Settings.PlayingOption.Multiple[i], width, innerH,
                        theme.TabPadding, ContentRender,
                        new Size(width, theme.TabItemHeight),
                        string.Format(Properties.PlayingOptions.ForMulti, i + 1)));
                    tabs.Add(string.Format(Properties.PlayingOptions.MultiButton, i + 1));
                }
            }
            var tab = new Amaoto.GUI.Tab(childs.ToArray(),
                CommonAssets.PrimaryButton,
                CommonAssets.SecondaryButton,
                Util.GetFontRenderFromTheme(theme.TabFont, General.PrimaryButtonTextColor),
                Util.GetFontRenderFromTheme(theme.TabFont, General.SecondaryButtonTextColor),
                [.. tabs],
                theme.TabButtonSize.Width,
                theme.TabButtonSize.Height, width, emptyH);
            // Stacks title, tabs and the centred close button vertically inside the dialog
            // container.
            dialog.Child.Add(new Column(title, tab, new Center(closeButton, from: width)));
            tab.TabClicked += (sender, e) => {
                SystemSound.Select?.Play(true);
            };

            // Initial focus is placed on the close button.
            Koioto.DialogManager.Add(new Support.GUI.Dialog(dialog, true), new GUIFocus(dialog,
                child: closeButton));
        }

        /// <summary>
        /// Builds one scrollable page of option controls bound to playingOptions; desc is drawn as
        /// the page's heading text.
        /// </summary>
        private static Scroller GenerateOptions(
            Support.PlayingOption playingOptions,
            int width, int height,
            int tabPadding,
            FontRender font,
            Size itemSize, string desc) {
            // These bounds and the scroller's default and multiplier values are passed through
            // unchanged to Scroller.
            const int hMax = 600000;
            const int hMin = 200000;
            var si = new Scroller(width, height,
                defaultV: 60, vMultiple: 1.025,
                hMax: hMax, hMin: hMin);
            // Rows are the tab width minus padding on both sides; checkboxes take half of that and
            // are centred across the full row.
            int itemW = itemSize.Width - (tabPadding * 2);
            int itemH = itemSize.Height;

            var description = new Image(font.GetTexture(desc));
            var autoButton = new CheckBox(
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckBox.png")),
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckedBox.png")),
                font.GetTexture(Properties.PlayingOptions.Autoplay),
                playingOptions.AutoPlay, itemW / 2, itemH);
            // The callback argument is the new checked state and is stored on the shared option
            // object at once.
            autoButton.Switched += (sender, e) => {
                SystemSound.Select?.Play(true);
                playingOptions.AutoPlay = e;
            };
            var autoButtonC = new Center(autoButton, from: itemW, to: itemH);
            var scrollSpeed = new NumericUpDown(font, CommonAssets.PrimaryButton,
                itemW / 3, itemH, Convert.ToDecimal(playingOptions.ScrollSpeed),
                ScrollMin, ScrollMax, ScrollStep);
            scrollSpeed.ButtonClicked += (sender, e) => {
                SystemSound.Select?.Play(true);
            };
            scrollSpeed.ValueChanged += (sender, e) => playingOptions.ScrollSpeed = decimal.ToDouble(e);
            var speedText = new Center(new Image(font.GetTexture(Properties.PlayingOptions.ScrollSpeed)),
                from: itemW / 3, to: itemH);
            // The scroll-speed row is split into thirds: label, reset button (itself a sixth of
            // the row wide, centred in its third) and the up-down control.
            var speedReset = new Center(new Button(CommonAssets.Card,
                font.GetTexture(Properties.PlayingOptions.ScrollSpeedReset), itemW / 3 / 2), from: itemW / 3, to: itemH);
            // Child[0] is the Button wrapped by the Center; reset writes the up-down's Value
            // rather than playingOptions.ScrollSpeed directly.
            speedReset.Child[0].Clicked += (sender, e) => {
                SystemSound.Cancel?.Play(true);
                scrollSpeed.Value = 1;
            };
            var scRow = new Row(speedText, speedReset, scrollSpeed);
            var notesShow = new CheckBox(
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckBox.png")),
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckedBox.png")),
                font.GetTexture(Properties.PlayingOptions.ShowNotes),
                playingOptions.ShowNotes, itemW / 2, itemH);
            notesShow.Switched += (sender, e) => {
                SystemSound.Select?.Play(true);
                playingOptions.ShowNotes = e;
            };
            var notesShowC = new Center(notesShow, from: itemW, to: itemH);
            var noteSEShow = new CheckBox(
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckBox.png")),
                new Texture(Path.Combine(ThemeDir, @"GUI\Icons\CheckedBox.png")),
                font.GetTexture(Properties.PlayingOptions.ShowSENotes),
                playingOptions.ShowSENotes, itemW / 2, itemH);
            noteSEShow.Switched += (sender, e) => {
                SystemSound.Select?.Play(true);
                playingOptions.ShowSENotes = e;
            };
            var noteSEShowC = new Center(noteSEShow, from: itemW, to: itemH);
            // Controls appear top to bottom in this order, separated by the tab padding.
            si.Child.Add(new Column(
                description,
                autoButtonC,
                scRow,
                notesShowC,
                noteSEShowC, spacing: tabPadding
            ));
            return si;
        }
    }
}
