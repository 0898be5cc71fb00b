/*
 * Draws each player's main and sub scores as digit strips over a base image. Update copies the
 * totals from the player's play logs into per-player arrays, and Draw renders only those copies,
 * using each player's theme positions, with the digits aligned right against the theme point.
 */
using Amaoto;
using Koioto.Support;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    public class Score : Amaoto.Scene
    {
        private Amaoto.Texture Background;

        private Amaoto.Texture Main;
        private Amaoto.Texture Sub;

        /// <summary>
        /// Values last copied from PlayLogs, one slot per player; Draw never reads the play logs
        /// directly.
        /// </summary>
        private long[] NowMainScore;
        private long[] NowSubScore;

        public override void Enable()
        {
            Background = new Amaoto.Texture(System.IO.Path.Combine(Bridge.ThemeDir, "Player", "Score", "Base.png"));
            Main = new Amaoto.Texture(System.IO.Path.Combine(Bridge.ThemeDir, "Player", "Score", "Main.png"));
            Sub = new Amaoto.Texture(System.IO.Path.Combine(Bridge.ThemeDir, "Player", "Score", "Sub.png"));

            NowMainScore = new long[Koioto.Settings.Player];
            NowSubScore = new long[Koioto.Settings.Player];

            base.Enable();
        }

        public override void Disable()
        {
            Background?.Dispose();
            Main?.Dispose();
            Sub?.Dispose();

            NowMainScore = null;

            base.Disable();
        }

        public override void Update()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                // Copied only when different, which leaves the same value as assigning
                // unconditionally.
                if (NowMainScore[i] != Koioto.Player.PlayLogs[i].TotalMainScore)
                {
                    NowMainScore[i] = Koioto.Player.PlayLogs[i].TotalMainScore;
                }
                if (NowSubScore[i] != Koioto.Player.PlayLogs[i].TotalSubScore)
                {
                    NowSubScore[i] = Koioto.Player.PlayLogs[i].TotalSubScore;
                }
            }
            base.Update();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var rb = Koioto.Theme.Player_Score.Base.GetPlayer(i);
                var rm = Koioto.Theme.Player_Score.Main.GetPlayer(i);
                var rs = Koioto.Theme.Player_Score.Sub.GetPlayer(i);

                Support.Util.SetThemeToTexture(Background, rb);
                // Drawn at the player's position from the theme, with the look just applied.
                Background.Draw(rb.X, rb.Y);

                {
                    // Each digit is positioned by its index j within the whole number, so the
                    // strip lines up at the theme point whatever the digit count.
                    int[] digits = Support.Util.GetDigitsFromLong(NowMainScore[i]);
                    for (int j = 0; j < digits.Length; j++)
                    {
                        var p = rm.GetDrawPoint(NowMainScore[i], j, rm.X, rm.Y, Align.Right);
                        // The reference point is taken from the theme before each digit is drawn.
                        Main.ReferencePoint = rm.ReferencePoint;
                        // The theme's rectangle for this digit selects which cell of the score
                        // image is drawn.
                        Main?.Draw(p.Item1, p.Item2, rm.GetRectangle(digits[j]));
                    }
                }
                {
                    int[] digits = Support.Util.GetDigitsFromLong(NowSubScore[i]);
                    for (int j = 0; j < digits.Length; j++)
                    {
                        var p = rs.GetDrawPoint(NowSubScore[i], j, rs.X, rs.Y, Align.Right);
                        Sub.ReferencePoint = rs.ReferencePoint;
                        Sub?.Draw(p.Item1, p.Item2, rs.GetRectangle(digits[j]));
                    }
                }
            }

            base.Draw();
        }
    }
}
