/*
 * Loads the balloon background and digit sheet on Enable and disposes both on Disable. Each Draw
 * walks the players and skips any whose rolling chip is absent or is not a balloon or potion
 * balloon. For the rest it draws the background, then the hits still needed, digit by digit.
 */
using Amaoto;
using Koioto.Support;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// While a balloon is under a player's judge point, shows the hits left to break it, where the
    /// roll counter shows its count (Player_Roll), with Balloon\Balloon.png and the digits of
    /// Balloon\Number.png.
    /// </summary>
    public class Balloon : Amaoto.Scene
    {
        private Texture BalloonTexture = null!;
        private Texture Number = null!;

        public override void Enable()
        {
            BalloonTexture = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "Balloon", "Balloon.png"));
            Number = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "Balloon", "Number.png"));
            base.Enable();
        }

        public override void Disable()
        {
            BalloonTexture.Dispose();
            Number.Dispose();
            base.Disable();
        }

        public override void Draw()
        {
            var theme = Koioto.Theme.Player_Roll;
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var chip = Koioto.Player.Notes.RollingChip[i];
                if (chip is null || chip.NoteType is not (Support.FileReader.Notes.Balloon or Support.FileReader.Notes.PotionBalloon))
                    continue;
                // Clamped so a chip hit past its objective shows 0, not a negative count;
                // objective 10 with 12 hits gives 0.
                long rest = Math.Max(chip.RollObjective - chip.RollCount, 0);
                var background = theme.RollBackground.GetPlayer(i);
                Support.Util.SetThemeToTexture(BalloonTexture, background);
                BalloonTexture.Draw(background.X, background.Y);

                // The first roll digit layout is used whatever the count's length.
                var current = theme.RollTexture[0].GetPlayer(i);
                Support.Util.SetThemeToTexture(Number, current);
                int[] digits = Support.Util.GetDigitsFromLong(rest);
                for (int j = 0; j < digits.Length; j++)
                {
                    // Each digit is placed by its index within the whole number, centred on the
                    // layout's point.
                    var point = current.GetDrawPoint(rest, j, current.X, current.Y, Align.Center);
                    Number.Draw(point.Item1, point.Item2, current.GetRectangle(digits[j]));
                }
            }
            base.Draw();
        }
    }
}
