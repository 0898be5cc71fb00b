/*
 * Update rebuilds the text only while play is stopped, and Draw shows it only then. A new texture
 * is rendered only when the string changes, so it is not redrawn every frame.
 */
using Amaoto;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// While play is stopped, shows which measure of the section the counter is in and its time,
    /// e.g. "3 / 12  0:05.250".
    /// </summary>
    internal class MeasuresInfo : Amaoto.Scene
    {
        private FontRender Font = null!;
        private Texture? Text;
        private string? Shown;

        public override void Enable()
        {
            Font = Support.Util.GetFontRenderFromTheme(Koioto.Theme.Player_Notes.MeasuresInfoFont);
            base.Enable();
        }

        public override void Disable()
        {
            Text?.Dispose();
            Text = null;
            base.Disable();
        }

        public override void Update()
        {
            var player = Koioto.Player;
            if (!player.IsPlaying)
            {
                // The counter counts in microseconds and TimeSpan ticks are 100 ns, hence the ×10:
                // 5 250 000 becomes 52 500 000 ticks and prints "0:05.250".
                long time = player.Counter[player.SectionIndex].Value;
                // Only player 0's chart gives the bar lines.
                var bars = player.Chips[0].Sections[player.SectionIndex].Where(c => c.ChipType == Support.FileReader.Chips.BarLine).ToList();
                // The measure is the count of bar lines at or before the time: with bars at 0 s, 2
                // s and 4 s and the time at 3 s, this gives "2 / 3".
                string text = $"{bars.Count(c => c.Time <= time)} / {bars.Count}  {TimeSpan.FromTicks(time * 10):m\\:ss\\.fff}";
                if (text != Shown)
                {
                    Text?.Dispose();
                    Text = Font.GetTexture(text);
                    Shown = text;
                }
            }
            base.Update();
        }

        public override void Draw()
        {
            if (!Koioto.Player.IsPlaying && Text != null)
            {
                var theme = Koioto.Theme.Player_Notes.MeasuresInfo;
                Support.Util.SetThemeToTexture(Text, theme);
                Text.Draw(theme.X, theme.Y);
            }
            base.Draw();
        }
    }
}
