using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Draws the cover left of each lane, over the notes that have passed the judge point.
    /// </summary>
    public class Cover : Amaoto.Scene
    {
        private Texture CoverTexture = null!;

        public override void Enable()
        {
            CoverTexture = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "Cover.png"));
            base.Enable();
        }

        public override void Disable()
        {
            CoverTexture.Dispose();
            base.Disable();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var theme = Koioto.Theme.Player_Lane.Cover.GetPlayer(i);
                Support.Util.SetThemeToTexture(CoverTexture, theme);
                CoverTexture.Draw(theme.X, theme.Y);
            }
            base.Draw();
        }
    }
}
