/*
 * Keeps a per-player copy of the live combo, refreshed in Update, where any change restarts that
 * player's jump easing. Draw skips players below MinCombo, picks a layout by digit count,
 * stretches the digit height by the easing and draws each digit cell. The arrays are sized by
 * player count in Enable, so Enable must run before Update or Draw.
 */
using Amaoto;
using Amaoto.Animation;
using Koioto.Support;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Draws each player's combo from MinCombo on, with digits from Combo.png that jump when the
    /// combo changes.
    /// </summary>
    public class Combo : Amaoto.Scene
    {
        private Texture Number = null!;
        private long[] NowCombo = null!;
        private EaseIn[] Jump = null!;

        public override void Enable()
        {
            Number = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "Combo.png"));
            NowCombo = new long[Koioto.Settings.Player];
            // Like the roll counter, the digits squash from 1.1 to 1.0 of their height.
            Jump = [.. NowCombo.Select(_ => new EaseIn(110, 100, Koioto.Theme.Player_Combo.ComboAnimationTime))];
            base.Enable();
        }

        public override void Disable()
        {
            Number.Dispose();
            base.Disable();
        }

        public override void Update()
        {
            for (int i = 0; i < NowCombo.Length; i++)
            {
                long combo = Koioto.Player.PlayLogs[i].Combo.NowCombo;
                // Only a change restarts the jump; a steady combo lets the easing settle at 100. A
                // drop to zero restarts it too, but Draw then skips the player below MinCombo.
                if (combo != NowCombo[i])
                {
                    NowCombo[i] = combo;
                    Jump[i].Reset();
                    Jump[i].Start();
                }
                // Ticked every frame so a started jump keeps running.
                Jump[i].Tick();
            }
            base.Update();
        }

        public override void Draw()
        {
            var theme = Koioto.Theme.Player_Combo;
            for (int i = 0; i < NowCombo.Length; i++)
            {
                if (NowCombo[i] < theme.MinCombo)
                    continue;
                int[] digits = Support.Util.GetDigitsFromLong(NowCombo[i]);
                // One layout per number of digits; longer combos take the last one.
                var current = theme.ComboTexture[Math.Min(digits.Length, theme.ComboTexture.Length) - 1].GetPlayer(i);
                Support.Util.SetThemeToTexture(Number, current);
                // Multiplies onto the theme's Y scale, so the jump is relative to the layout's own
                // size.
                Number.ScaleY *= Jump[i].GetAnimation() / 100;
                for (int j = 0; j < digits.Length; j++)
                {
                    // With three layouts, a four-digit combo such as 1234 uses index 2, the last
                    // one.
                    var point = current.GetDrawPoint(NowCombo[i], j, current.X, current.Y, Align.Center);
                    Number.Draw(point.Item1, point.Item2, current.GetRectangle(digits[j]));
                }
            }
            base.Draw();
        }
    }
}
