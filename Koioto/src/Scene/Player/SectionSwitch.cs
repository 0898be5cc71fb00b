/*
 * When a chart has more than one section, slides each section's title and subtitle across the lane
 * whenever the section changes. Enable renders one texture per section and builds per-player
 * sequences that produce an x position over time. The player's SectionChanged event restarts those
 * sequences, Update advances them, and Draw shows the textures for the current SectionIndex until
 * they finish. For single-section charts every method skips this work, and Disable checks the same
 * condition so it releases only what Enable created.
 */
using System;
using Amaoto;
using Amaoto.Animation;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    internal class SectionSwitch : Amaoto.Scene
    {
        private FontRender TitleFont;
        private FontRender SubtitleFont;

        /// <summary>
        /// One texture per section, indexed by section index.
        /// </summary>
        private Texture[] Titles;
        private Texture[] Subtitles;

        private Sequencer[] TitleX;
        private Sequencer[] SubtitleX;

        public override void Enable()
        {
            var theme = Koioto.Theme.Player_SectionSwitch;

            if (Koioto.Player.HasMultipleSections)
            {
                TitleFont = Support.Util.GetFontRenderFromTheme(theme.TitleFont);
                SubtitleFont = Support.Util.GetFontRenderFromTheme(theme.SubtitleFont);

                CreateTextures(Koioto.Player.ChartMetadata);

                var lane = Koioto.Theme.Player_Lane;
                TitleX = new Sequencer[Koioto.Settings.Player];
                SubtitleX = new Sequencer[Koioto.Settings.Player];
                for (int i = 0; i < TitleX.Length; i++)
                {
                    // Text enters from the right edge of the lane (base X plus width) and leaves
                    // past its left edge.
                    float startX = lane.Width + lane.Base.GetPlayer(i).X;
                    float endX = lane.Base.GetPlayer(i).X;

                    int stopTitleX = theme.Title.GetPlayer(i).X;
                    int stopSubtitleX = theme.Subtitle.GetPlayer(i).X;
                    // Both ends are pushed out by the larger maximum size so the text starts and
                    // ends outside the lane: with base X 400, width 1000 and max size 600, startX
                    // is 2000 and endX is -200.
                    int maxSize = theme.TitleMaxSize >= theme.SubtitleMaxSize ? theme.TitleMaxSize : theme.SubtitleMaxSize;
                    startX += maxSize;
                    endX -= maxSize;

                    var title = new Sequencer();
                    // The title eases in to its stop X, holds for StopDuration, then eases out to
                    // the left.
                    title
                        .AddAnimator(new EaseOut((int)startX, stopTitleX, theme.InOutDuration))
                        .AddAnimator(new Blank(stopTitleX, theme.StopDuration))
                        .AddAnimator(new EaseIn(stopTitleX, (int)endX, theme.InOutDuration));
                    TitleX[i] = title;

                    var subtitle = new Sequencer();
                    // The subtitle holds at the start X for DiffDuration first, so it trails the
                    // title by that delay on the same path.
                    subtitle
                        .AddAnimator(new Blank((int)startX, theme.DiffDuration))
                        .AddAnimator(new EaseOut((int)startX, stopSubtitleX, theme.InOutDuration))
                        .AddAnimator(new Blank(stopSubtitleX, theme.StopDuration))
                        .AddAnimator(new EaseIn(stopSubtitleX, (int)endX, theme.InOutDuration));
                    SubtitleX[i] = subtitle;
                }
                // Subscribed only after the sequences exist, since the handler restarts them;
                // Disable removes the handler.
                Koioto.Player.SectionChanged += Player_SectionChanged;
            }

            base.Enable();
        }

        public override void Disable()
        {
            if (Koioto.Player.HasMultipleSections)
            {
                Array.ForEach(Titles, (t) => t?.Dispose());
                Array.ForEach(Subtitles, (t) => t?.Dispose());

                Titles = null;
                Subtitles = null;
                TitleFont = null;
                SubtitleFont = null;

                TitleX = null;
                SubtitleX = null;

                Koioto.Player.SectionChanged -= Player_SectionChanged;
            }

            base.Disable();
        }

        private void Player_SectionChanged(object sender, int e)
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                // Restarting both sequences for every player replays the slide each time the
                // section changes.
                TitleX[i].Reset();
                TitleX[i].Start();

                SubtitleX[i].Reset();
                SubtitleX[i].Start();
            }
        }

        public override void Update()
        {
            if (!Koioto.Player.HasMultipleSections)
            {
                base.Update();
                return;
            }

            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                TitleX[i].Update();
                SubtitleX[i].Update();
            }

            base.Update();
        }

        public override void Draw()
        {
            if (!Koioto.Player.HasMultipleSections)
            {
                base.Draw();
                return;
            }

            var theme = Koioto.Theme.Player_SectionSwitch;
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                // Only drawn until its sequence finishes.
                if (!TitleX[i].IsFinished())
                {
                    var current = theme.Title.GetPlayer(i);
                    // The texture is picked by the section index current at draw time.
                    Support.Util.SetThemeToTexture(Titles[Koioto.Player.SectionIndex], current);
                    double x = TitleX[i].GetAnimation();
                    Titles[Koioto.Player.SectionIndex].Draw(x, current.Y);
                }
                if (!SubtitleX[i].IsFinished())
                {
                    var current = theme.Subtitle.GetPlayer(i);
                    Support.Util.SetThemeToTexture(Subtitles[Koioto.Player.SectionIndex], current);
                    double x = SubtitleX[i].GetAnimation();
                    Subtitles[Koioto.Player.SectionIndex].Draw(x, current.Y);
                }
            }

            base.Draw();
        }

        private void CreateTextures(Support.ChartMetadata metadata)
        {
            Titles = new Texture[Koioto.Player.SectionCount];
            Subtitles = new Texture[Koioto.Player.SectionCount];
            for (int i = 0; i < Titles.Length; i++)
            {
                // Missing titles or subtitles are rendered from an empty string.
                Titles[i] = TitleFont.GetTexture((metadata.Title[i] ?? ""));
                Subtitles[i] = SubtitleFont.GetTexture((metadata.Subtitle[i] ?? ""));
            }
        }
    }
}
