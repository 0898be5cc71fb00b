/*
 * One circle texture, loaded in Enable and disposed in Disable, is drawn once per player at that
 * player's judge point.
 */
using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Draws the judge circle on each player's judge point.
    /// </summary>
    public class JudgeCircle : Amaoto.Scene
    {
        private Texture Circle = null!;

        public override void Enable()
        {
            Circle = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "JudgeCircle.png"));
            base.Enable();
        }

        public override void Disable()
        {
            Circle.Dispose();
            base.Disable();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var point = Koioto.Theme.Player_Notes.JudgePoint.GetPlayer(i);
                // One texture serves every player, so the player's theme values are applied again
                // before each draw.
                Support.Util.SetThemeToTexture(Circle, point);
                Circle.Draw(point.X, point.Y);
            }
            base.Draw();
        }
    }
}
