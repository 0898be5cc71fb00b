/*
 * Builds a course-selection dialog and walks through the players one at a time, recording a course
 * for each before it launches the current song. ShowDialog creates the buttons, wires their
 * Clicked events to the three handlers and allocates SelectedCourse. The handlers then share
 * NowPlayerIndex, a 1-based player cursor: a course pick or a default pick moves it forward, and
 * Prev moves it back. Each time the cursor moves, the Prev, Next and description textures are
 * rerendered so their text names the current player. When the last player picks, the dialog closes
 * and SongLauncher.Launch receives the array.
 */
using System.Linq;
using Amaoto;
using Amaoto.GUI;
using Koioto.Support.FileReader;
using Koioto.Support.GUI;

namespace Koioto.Logic.SongSelect
{
    internal class SelectCourse
    {
        /// <summary>
        /// Number of players to choose for. It sets the length of SelectedCourse and the cursor
        /// value at which a pick launches the song.
        /// </summary>
        private int Player;
        /// <summary>
        /// 1-based cursor over players. Array slots are read at NowPlayerIndex - 1, so player 1
        /// writes slot 0.
        /// </summary>
        private int NowPlayerIndex;
        /// <summary>
        /// One course per player, filled in order as each player picks; it is passed to Launch only
        /// after the last player's slot is written.
        /// </summary>
        private Courses[] SelectedCourse;
        private FontRender TitleFont;
        private FontRender CourseButtonFont;
        private FontRender PrimaryNaviButtonFont;
        private FontRender SecondaryNaviButtonFont;
        /// <summary>
        /// Kept as a field so the handlers can swap its image in place when the player cursor
        /// moves.
        /// </summary>
        private Image Desc;
        /// <summary>
        /// The course buttons are kept as fields because CourseButton_Clicked tells them apart by
        /// comparing sender against each reference.
        /// </summary>
        private Button Easy;
        private Button Normal;
        private Button Hard;
        private Button Oni;
        private Button Edit;
        private Button Next;
        private Button Prev;

        /// <summary>
        /// Resets the cursor to player 1, builds the dialog and returns it with the column, Next,
        /// Prev and the enabled course buttons. It must run before any handler, since it creates
        /// the buttons and SelectedCourse that the handlers use.
        /// </summary>
        internal (Support.GUI.Dialog, DrawPart, DrawPart, DrawPart, DrawPart[]) ShowDialog(int player, Support.SongSelectMetadata metadata)
        {
            this.Player = player;
            this.NowPlayerIndex = 1;

            var theme = Koioto.Theme.SongSelect_SelectCourse;

            this.TitleFont = Support.Util.GetFontRenderFromTheme(theme.TitleFont);
            this.CourseButtonFont = Support.Util.GetFontRenderFromTheme(theme.CourseButtonFont);
            this.PrimaryNaviButtonFont = Support.Util.GetFontRenderFromTheme(Koioto.Theme.General.NormalButtonFont, Koioto.Theme.General.PrimaryButtonTextColor);
            this.SecondaryNaviButtonFont = Support.Util.GetFontRenderFromTheme(Koioto.Theme.General.NormalButtonFont, Koioto.Theme.General.SecondaryButtonTextColor);

            Container container = new(theme.DialogSize.Width, theme.DialogSize.Height, theme.DialogBackgroundColor.GetColor());

            var title = new Center(new Image(this.TitleFont.GetTexture(Properties.SelectCourse.Title)), dimensionFillWidth: theme.DialogSize.Width);

            // The description text is formatted with the player number, starting at 1.
            this.Desc = new Image(this.CourseButtonFont.GetTexture(string.Format(Properties.SelectCourse.Description, this.NowPlayerIndex)));
            var desc = new Center(this.Desc, dimensionFillWidth: theme.DialogSize.Width);

            // metadata[course] is null when the song lacks that course; ?.Level then passes null,
            // and BuildCourse shows a dash where the level would be.
            this.Easy = new Button(Koioto.CommonAssets.PrimaryButton, this.BuildCourse(Koioto.CommonAssets.GetCourseIcon(Courses.Easy), this.CourseButtonFont, Properties.Common.DiffEasy, metadata[Courses.Easy]?.Level),
                theme.CourseButtonSize.Width, theme.CourseButtonSize.Height);
            this.Normal = new Button(Koioto.CommonAssets.PrimaryButton, this.BuildCourse(Koioto.CommonAssets.GetCourseIcon(Courses.Normal), this.CourseButtonFont, Properties.Common.DiffNormal, metadata[Courses.Normal]?.Level),
                theme.CourseButtonSize.Width, theme.CourseButtonSize.Height);
            this.Hard = new Button(Koioto.CommonAssets.PrimaryButton, this.BuildCourse(Koioto.CommonAssets.GetCourseIcon(Courses.Hard), this.CourseButtonFont, Properties.Common.DiffHard, metadata[Courses.Hard]?.Level),
                theme.CourseButtonSize.Width, theme.CourseButtonSize.Height);
            // The Oni button maps to Courses.Inner, here and in the click handler.
            this.Oni = new Button(Koioto.CommonAssets.PrimaryButton, this.BuildCourse(Koioto.CommonAssets.GetCourseIcon(Courses.Inner), this.CourseButtonFont, Properties.Common.DiffOni, metadata[Courses.Inner]?.Level),
                theme.CourseButtonSize.Width, theme.CourseButtonSize.Height);
            this.Edit = new Button(Koioto.CommonAssets.PrimaryButton, this.BuildCourse(Koioto.CommonAssets.GetCourseIcon(Courses.Edit), this.CourseButtonFont, Properties.Common.DiffEdit, metadata[Courses.Edit]?.Level),
                theme.CourseButtonSize.Width, theme.CourseButtonSize.Height);

            // All five buttons share one handler, which picks the course by comparing sender.
            this.Easy.Clicked += this.CourseButton_Clicked;
            this.Normal.Clicked += this.CourseButton_Clicked;
            this.Hard.Clicked += this.CourseButton_Clicked;
            this.Oni.Clicked += this.CourseButton_Clicked;
            this.Edit.Clicked += this.CourseButton_Clicked;

            var buttons = new Center(new Row([this.Easy, this.Normal, this.Hard, this.Oni, this.Edit],
                padding: theme.CourseButtonPadding), dimensionFillWidth: theme.DialogSize.Width);


            var buttonSize = Koioto.Theme.General.NormalButtonSize;

            // Prev's text depends on the cursor: at player 1 it is the cancel label, later it
            // names the previous player.
            this.Prev = new Button(Koioto.CommonAssets.SecondaryButton, this.SecondaryNaviButtonFont.GetTexture(this.GetPrev()),
                buttonSize.Width, buttonSize.Height);
            this.Next = new Button(Koioto.CommonAssets.PrimaryButton, this.PrimaryNaviButtonFont.GetTexture(this.GetNext()),
                buttonSize.Width, buttonSize.Height);

            this.Prev.Clicked += this.Prev_Clicked;
            this.Next.Clicked += this.Next_Clicked;

            var naviButton = new Center(new Row([this.Prev, this.Next], padding: theme.NaviButtonPadding),
                dimensionFillWidth: theme.DialogSize.Width);

            Column column = new([title, desc, buttons, naviButton], padding: 20);

            // Buttons for courses the song lacks are disabled. Next is enabled only if the song
            // has the configured default difficulty, since Next assigns that course.
            this.Easy.Enabled = metadata[Courses.Easy] != null;
            this.Normal.Enabled = metadata[Courses.Normal] != null;
            this.Hard.Enabled = metadata[Courses.Hard] != null;
            this.Oni.Enabled = metadata[Courses.Inner] != null;
            this.Edit.Enabled = metadata[Courses.Edit] != null;
            this.Next.Enabled = metadata[Koioto.Settings.DefaultDifficulty] != null;

            container.Child.Add(column);

            // One slot per player; for example, 2 players give slots 0 and 1 for cursor values 1
            // and 2.
            this.SelectedCourse = new Courses[this.Player];
            // The Where runs after the Enabled flags above are set, so only the courses the song
            // has are returned; ToArray fixes that set now.
            return (new(container, true), column, this.Next, this.Prev, new DrawPart[] { this.Easy, this.Normal, this.Hard, this.Oni, this.Edit, }.Where(p => p.Enabled).ToArray());
        }

        /// <summary>
        /// Records the clicked course for the current player, then either moves on to the next
        /// player or, on the last one, closes the dialog and launches. With 2 players, clicking
        /// Hard stores Hard in slot 0 and moves to player 2. Clicking Easy then stores Easy in slot
        /// 1 and launches with [Hard, Easy].
        /// </summary>
        private void CourseButton_Clicked(object sender, MouseClickEventArgs e)
        {
            if(sender == this.Easy)
            {
                this.SelectedCourse[this.NowPlayerIndex - 1] = Courses.Easy;
            }
            else if(sender == this.Normal)
            {
                this.SelectedCourse[this.NowPlayerIndex - 1] = Courses.Normal;
            }
            else if(sender == this.Hard)
            {
                this.SelectedCourse[this.NowPlayerIndex - 1] = Courses.Hard;
            }
            else if(sender == this.Oni)
            {
                this.SelectedCourse[this.NowPlayerIndex - 1] = Courses.Inner;
            }
            else if(sender == this.Edit)
            {
                this.SelectedCourse[this.NowPlayerIndex - 1] = Courses.Edit;
            }
            else
            {
                // A sender that is none of the five buttons falls back to the default difficulty.
                this.SelectedCourse[this.NowPlayerIndex - 1] = Koioto.Settings.DefaultDifficulty;
            }


            Koioto.SystemSound.Select?.Play(true);

            // Every slot up to the current one is filled by now, because the cursor only moves
            // forward after a write.
            if (this.NowPlayerIndex < this.Player)
            {
                this.NowPlayerIndex++;
                // The labels are regenerated after the increment, so Prev and the description name
                // the new player.
                this.Prev.ChangeContent(this.SecondaryNaviButtonFont.GetTexture(this.GetPrev()));
                this.Next.ChangeContent(this.PrimaryNaviButtonFont.GetTexture(this.GetNext()));
                this.Desc.ChangeImage(this.CourseButtonFont.GetTexture(string.Format(Properties.SelectCourse.Description, this.NowPlayerIndex)));
            }
            else
            {
                Koioto.DialogManager.Close();
                Koioto.SystemSound.Decide?.Play(true);
                SongLauncher.Launch(Koioto.SongSelect.SongItem.Now, this.SelectedCourse);
            }
        }

        /// <summary>
        /// Same flow as a course pick, but stores the configured default difficulty for the current
        /// player.
        /// </summary>
        private void Next_Clicked(object sender, MouseClickEventArgs e)
        {
            Koioto.SystemSound.Select?.Play(true);
            this.SelectedCourse[this.NowPlayerIndex - 1] = Koioto.Settings.DefaultDifficulty;
            if (this.NowPlayerIndex < this.Player)
            {
                this.NowPlayerIndex++;
                this.Prev.ChangeContent(this.SecondaryNaviButtonFont.GetTexture(this.GetPrev()));
                this.Next.ChangeContent(this.PrimaryNaviButtonFont.GetTexture(this.GetNext()));
                this.Desc.ChangeImage(this.CourseButtonFont.GetTexture(string.Format(Properties.SelectCourse.Description, this.NowPlayerIndex)));
            }
            else
            {
                Koioto.DialogManager.Close();
                Koioto.SystemSound.Decide?.Play(true);
                SongLauncher.Launch(Koioto.SongSelect.SongItem.Now, this.SelectedCourse);
            }
        }

        /// <summary>
        /// At player 1 this closes the whole dialog; otherwise it steps the cursor back one player.
        /// Slots already filled keep their values and are overwritten when that player picks again.
        /// </summary>
        private void Prev_Clicked(object sender, MouseClickEventArgs e)
        {
            Koioto.SystemSound.Cancel?.Play(true);
            if (this.NowPlayerIndex <= 1)
            {
                Koioto.SystemSound.Cancel?.Play(true);
                Koioto.DialogManager.Close();

            }
            else
            {
                this.NowPlayerIndex--;
                this.Prev.ChangeContent(this.SecondaryNaviButtonFont.GetTexture(this.GetPrev()));
                this.Next.ChangeContent(this.PrimaryNaviButtonFont.GetTexture(this.GetNext()));
                this.Desc.ChangeImage(this.CourseButtonFont.GetTexture(string.Format(Properties.SelectCourse.Description, this.NowPlayerIndex)));
            }
        }

        /// <summary>
        /// Next's label depends only on the default difficulty setting, so it is the same for every
        /// player.
        /// </summary>
        private string GetNext()
        {
            return string.Format(Properties.SelectCourse.Default, Koioto.Settings.DefaultDifficulty);
        }

        /// <summary>
        /// Cursor 3 gives the previous-player text formatted with 2; cursor 1 gives the cancel
        /// text.
        /// </summary>
        private string GetPrev()
        {
            if(this.NowPlayerIndex <= 1)
            {
                return Properties.SelectCourse.Cancel;
            }
            else
            {
                return string.Format(Properties.SelectCourse.PrevPlayer, this.NowPlayerIndex - 1);
            }
        }

        /// <summary>
        /// Renders a course button face as one texture: the icon scaled to an IconSize square, the
        /// course name and the level, stacked in a column. A null level shows "-".
        /// </summary>
        private Texture BuildCourse(Texture icon, FontRender fontRender, string name, int? difficulty)
        {
            var nameTex = fontRender.GetTexture(name);
            var difficultyTex = fontRender.GetTexture(string.Format(Properties.SelectCourse.Difficulty, difficulty.HasValue ? difficulty.Value.ToString() : "-"));
            // Centre reference points keep the name and level lines centred in the column under
            // the icon.
            nameTex.ReferencePoint = ReferencePoint.Center;
            difficultyTex.ReferencePoint = ReferencePoint.Center;

            return LayoutBuilder.Column([AmaotoUtil.GetScaledTexture(icon, Koioto.Theme.SongSelect_SelectCourse.IconSize, Koioto.Theme.SongSelect_SelectCourse.IconSize), nameTex, difficultyTex]).GetTexture();
        }
    }
}
