/*
 * Loads the theme's result background image on Enable, draws it each frame and disposes it on
 * Disable.
 */
using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Result
{
  internal class Background : Amaoto.Scene
  {
    private Amaoto.Texture? BackgroundTexture;

    public override void Enable()
    {
      BackgroundTexture = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "Result\\Background.png"));

      base.Enable();
    }

    public override void Disable()
    {
      BackgroundTexture?.Dispose();

      base.Disable();
    }

    public override void Draw()
    {
      BackgroundTexture?.Draw();
      base.Draw();
    }
  }
}
