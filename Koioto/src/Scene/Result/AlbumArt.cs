/*
 * Shows the current song's album art on the result screen. The art loads asynchronously at the
 * themed size, with the theme's AlbumArt.png as a fallback. Update advances the loader each frame,
 * and Draw renders its current output at the themed position.
 */
using Amaoto;
using Koioto.Logic;
using Koioto.Plugin;
using Koioto.Support;
using Koioto.Theme;

namespace Koioto.Scene.Result
{
  internal class AlbumArt : Amaoto.Scene
  {
    private AsyncTexture? AlbumArtTexture;
    private Amaoto.Texture? Fallback;

    public override void Enable()
    {
      SongSelectMetadata metadata = Koioto.NowSong.Info;
      Theme.Result.AlbumArt theme = Koioto.Theme.Result_AlbumArt;

      // Fallback is kept in its own field, so Disable can dispose it apart from the async texture.
      AlbumArtTexture = new(metadata.AlbumartPath, theme.AlbumArtSize.Width, theme.AlbumArtSize.Height, null, Fallback = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "AlbumArt.png")), Koioto.Theme.General.AlbumArtBackgroundColor);

      base.Enable();
    }

    public override void Disable()
    {
      AlbumArtTexture?.Dispose();
      AlbumArtTexture = null;
      Fallback?.Dispose();

      base.Disable();
    }

    public override void Update()
    {
      AlbumArtTexture?.Update();

      base.Update();
    }

    public override void Draw()
    {
      Amaoto.Texture? texture = AlbumArtTexture?.Render();

      var theme = Koioto.Theme.Result_AlbumArt;
      Util.SetThemeToTexture(texture, theme.AlbumArtTexture);

      texture!.Draw(theme.AlbumArtTexture.X, theme.AlbumArtTexture.Y);

      base.Draw();
    }
  }
}
