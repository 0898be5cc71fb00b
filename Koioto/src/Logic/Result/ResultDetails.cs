/*
 * Builds the result screen's score panel as an Amaoto GUI tree: GenerateDetails makes, for each
 * play log, a Page of four cards (score, max combo, judge counts, course) and puts the pages in a
 * Tab with one button per player. Each Page owns its ResultCards, forwards Update to them and
 * draws them itself; StartIn replays their entry, once when the page is built and again whenever
 * its tab is clicked.
 */
using Amaoto;
using Amaoto.GUI;
using Koioto.Scene.Result;
using Koioto.Support.FileReader;
using Koioto.Support.Log;

namespace Koioto.Logic.Result
{
    internal static class ResultDetails
    {
        /// <summary>
        /// A tab with one page per player. Each page holds ResultCards: a card is an Image of the card
        /// texture with its lines centred on it, placed in rows of CardHeight that are CardSpaceY
        /// apart; the ResultCards render and animate them inside the page.
        /// </summary>
        internal static DrawPart GenerateDetails(Theme.Result.ScorePanel theme, Texture card, PlayLog[] logs)
        {
            var title = Support.Util.GetFontRenderFromTheme(theme.ScoreTitle);
            var content = Support.Util.GetFontRenderFromTheme(theme.ScoreContent);
            var contentSub = Support.Util.GetFontRenderFromTheme(theme.ScoreContentSub);
            var detail = Support.Util.GetFontRenderFromTheme(theme.ScoreDetail);
            var difficulty = Support.Util.GetFontRenderFromTheme(theme.DifficultyFont);
            Image Text(FontRender font, string text) => new(font.GetTexture(text));

            var pages = new Page[logs.Length];
            for (var i = 0; i < logs.Length; i++)
            {
                var log = logs[i];
                var cards = new List<ResultCard>();
                // Scales the card texture to width x CardHeight and centres the lines on it; x is
                // in pixels within the page while row picks the band, so row 2 with CardHeight 100
                // and CardSpaceY 20 sits at Y 240.
                void Add(int width, int x, int row, params DrawPart[] lines)
                {
                    var part = new Image(AmaotoUtil.GetScaledTexture(card, width, theme.CardHeight));
                    part.Child.Add(new Center(new Column(lines, padding: theme.CardPadding), width, theme.CardHeight));
                    var resultCard = new ResultCard(part, new Support.Theme.NormalTexture { X = x, Y = row * (theme.CardHeight + theme.CardSpaceY) });
                    resultCard.Enable();
                    cards.Add(resultCard);
                }

                // Row 0 holds the one large card; row 1 holds two medium cards side by side, the
                // second starting one card width plus CardSpaceX to the right.
                Add(theme.LargeCardSize, 0, 0, Text(title, "Score"), Text(content, log.TotalMainScore.ToString()), Text(contentSub, $"Roll {log.TotalSubScore}"));
                Add(theme.MediumCardSize, 0, 1, Text(title, "Max Combo"), Text(content, log.Combo.MaxCombo.ToString()));
                // Excellent is a hit that breaks the combo, hence "Bad".
                Add(theme.MediumCardSize, theme.MediumCardSize + theme.CardSpaceX, 1, [Text(title, "Judge"),
                    .. new[] { ("Perfect", Judge.Perfect), ("Good", Judge.Good), ("Bad", Judge.Excellent), ("Miss", Judge.Miss) }
                        .Select(j => Text(detail, $"{j.Item1} {log.JudgeLogs.Sum(l => l[j.Item2])}"))]);
                // Logs and Koioto.NowSongCourse are indexed together, so NowSongCourse needs at
                // least as many entries as there are logs.
                var course = Koioto.NowSongCourse[i];
                // The icon is scaled to a CourseIconSize square and set before the course's name;
                // a course other than the four named ones shows the edit label.
                var icon = new Image(AmaotoUtil.GetScaledTexture(Koioto.CommonAssets.GetCourseIcon(course), theme.CourseIconSize, theme.CourseIconSize));
                Add(theme.SmallCardSize, 0, 2, new Row([icon, Text(difficulty, course switch
                {
                    Courses.Easy => Properties.Common.DiffEasy,
                    Courses.Normal => Properties.Common.DiffNormal,
                    Courses.Hard => Properties.Common.DiffHard,
                    Courses.Inner => Properties.Common.DiffOni,
                    _ => Properties.Common.DiffEdit,
                })], padding: theme.CardPadding));

                // A page gets the panel's height less the tab buttons', e.g. a 600-high panel with
                // 60-high buttons leaves 540.
                pages[i] = new Page(theme.PanelSize.Width, theme.PanelSize.Height - theme.TabButtonSize.Height, cards);
                pages[i].StartIn();
            }

            // Button labels read 1P, 2P and so on from the page index; each font's text colour
            // matches its button texture.
            var tab = new Tab(pages, Koioto.CommonAssets.PrimaryButton, Koioto.CommonAssets.SecondaryButton,
                Support.Util.GetFontRenderFromTheme(theme.TabFont, Koioto.Theme.General.PrimaryButtonTextColor),
                Support.Util.GetFontRenderFromTheme(theme.TabFont, Koioto.Theme.General.SecondaryButtonTextColor),
                [.. pages.Select((_, i) => $"{i + 1}P")], theme.TabButtonSize.Width, theme.TabButtonSize.Height, theme.PanelSize.Width, theme.PanelSize.Height);
            // A page that comes into view enters again.
            tab.TabClicked += (sender, index) => pages[index].StartIn();
            return tab;
        }

        /// <summary>
        /// A tab page that updates its cards and draws them into itself.
        /// </summary>
        private class Page(int width, int height, List<ResultCard> cards) : DrawPart(width, height)
        {
            internal void StartIn() => cards.ForEach(c => c.StartIn());

            public override void Update(bool canInput)
            {
                base.Update(canInput);
                cards.ForEach(c => c.Update());
            }

            protected override void DrawSelf() => cards.ForEach(c => c.Draw());
        }
    }
}
