/*
 * Loads the theme's song select background image on Enable, draws it every frame and disposes it
 * on Disable.
 */
using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.SongSelect
{
  /// <summary>
  /// Static theme background of the song selection screen.
  /// </summary>
  internal class Background : Amaoto.Scene
  {
    private Amaoto.Texture? BackgroundTexture;

    public override void Enable()
    {
      // The path is under the theme folder, so each theme supplies its own image.
      BackgroundTexture = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "SongSelect\\Background.png"));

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
