/*
 * Draws the song title at a fixed theme position and, for multi-section charts, the current
 * section's name, cross-fading it when the section changes. On SectionChanged, Fader restarts a
 * fade-out, a hold at 0 and a fade-in, and FadeCounter restarts over the fade length. When
 * FadeCounter ends, the section shown switches to the player's SectionIndex, so the name is
 * swapped while faded out and then fades in. First keeps the section name hidden until the first
 * change has reached that point.
 */
using System;
using System.Linq;
using Amaoto;
using Amaoto.Animation;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    public class SongTitle : Amaoto.Scene
    {
        private FontRender TitleFont;
        private FontRender SectionFont;

        private Texture TitleTexture;
        private Texture[] SectionTextures;

        private Sequencer Fader;
        private Counter FadeCounter;

        private long Section;
        private bool First;

        public override void Enable()
        {
            var theme = Koioto.Theme.Player_SongTitle;
            TitleFont = Support.Util.GetFontRenderFromTheme(theme.TitleFont);
            TitleTexture = TitleFont.GetTexture(Koioto.NowSong.Info.Title ?? "");
            Support.Util.SetThemeToTexture(TitleTexture, theme.Title);

            if (Koioto.Player.HasMultipleSections)
            {
                SectionFont = Support.Util.GetFontRenderFromTheme(theme.SectionFont);
                SectionTextures = Koioto.Player.ChartMetadata.Title.Select((t) => SectionFont.GetTexture(t)).ToArray();
                Array.ForEach(SectionTextures, (t) =>
                    Support.Util.SetThemeToTexture(t, theme.Section));

                // Matches the length of the slide in SectionSwitch (hold plus two in/out
                // durations); with a hold of 2000, in/out of 500 and fade of 300 the total is 3000
                // and the blank middle step is 2400, so the fade back in ends with the slide.
                int _totaltime = Koioto.Theme.Player_SectionSwitch.StopDuration +
                    (Koioto.Theme.Player_SectionSwitch.InOutDuration * 2);
                int _fade = theme.SectionFadeDuration;

                Fader = new Sequencer();
                Fader
                    .AddAnimator(new Linear(1, 0, _fade))
                    .AddAnimator(new Blank(0, _totaltime - (_fade * 2)))
                    .AddAnimator(new Linear(0, 1, _fade));
                // Spans the fade-out step's length, so its Ended handler swaps the section once
                // opacity has reached 0.
                FadeCounter = new Counter(0, _fade - 1, 1, false);

                Koioto.Player.SectionChanged += Player_SectionChanged;
                FadeCounter.Ended += FadeCounter_Ended;

                Section = 0;
                First = true;
            }

            base.Enable();
        }

        private void FadeCounter_Ended(object sender, EventArgs e)
        {
            // Section changes only here and not in the SectionChanged handler, so the previous
            // name keeps fading out first.
            Section = Koioto.Player.SectionIndex;
            if (First) First = false;
        }

        private void Player_SectionChanged(object sender, int e)
        {
            Fader.Reset();
            Fader.Start();

            FadeCounter.Reset();
            FadeCounter.Start();
        }

        public override void Disable()
        {
            TitleTexture?.Dispose();
            TitleFont = null;

            if (Koioto.Player.HasMultipleSections)
            {
                Koioto.Player.SectionChanged -= Player_SectionChanged;
                FadeCounter.Ended -= FadeCounter_Ended;

                Array.ForEach(SectionTextures, (t) => t?.Dispose());

                SectionTextures = null;
                SectionFont = null;
                Fader = null;
                FadeCounter = null;
            }
            base.Disable();
        }

        public override void Update()
        {
            if (Koioto.Player.HasMultipleSections)
            {
                // Once finished, the fader is no longer updated and keeps its final value.
                if (!Fader.IsFinished())
                {
                    Fader.Update();
                }
                FadeCounter.Tick();
            }
            base.Update();
        }

        public override void Draw()
        {
            var theme = Koioto.Theme.Player_SongTitle;
            TitleTexture?.Draw(
                theme.Title.X, theme.Title.Y);

            if (Koioto.Player.HasMultipleSections)
            {
                if (First) return;
                // Opacity comes from the fader every frame, replacing the opacity set from the
                // theme.
                SectionTextures[Section].Opacity = Fader.GetAnimation();
                SectionTextures[Section]?.Draw(
                    theme.Section.X, theme.Section.Y);
            }

            base.Draw();
        }
    }
}
