using Amaoto;
using Koioto.Logic;
using Koioto.Logic.SongSelect;
using Koioto.Support;

namespace Koioto.Scene.SongSelect
{
  /// <summary>
  /// Album art of the selected entry, in the lower half of the info panel; loaded asynchronously
  /// each time the selection changes.
  /// </summary>
  internal class AlbumArt : Amaoto.Scene
  {
    private SelectableSong? Shown;
    private AsyncTexture? AlbumArtTexture;
    private Amaoto.Texture? Fallback;

    public override void Enable()
    {
      Fallback = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "AlbumArt.png"));

      base.Enable();
    }

    public override void Disable()
    {
      Shown = null;
      AlbumArtTexture = null;
      Fallback?.Dispose();

      base.Disable();
    }

    public override void Update()
    {
      var now = Koioto.SongSelect.SongItem.Now;
      if (now != Shown)
      {
        Shown = now;
        AlbumArtTexture = now == null ? null : new(now.Info.AlbumartPath, ArtSize, ArtSize, Koioto.CommonAssets.Loading, Fallback, Koioto.Theme.General.AlbumArtBackgroundColor);
      }
      AlbumArtTexture?.Update();

      base.Update();
    }

    /// <summary>
    /// A square half as tall as the info panel, so it stays clear of the texts at the panel's top.
    /// </summary>
    private static int ArtSize => Koioto.Theme.SongSelect_InfoPanel.PanelSize.Height / 2;

    public override void Draw()
    {
      var texture = AlbumArtTexture?.Render();
      if (texture != null)
      {
        var theme = Koioto.Theme.SongSelect_InfoPanel;
        // The loading animation and the fallback are scaled to the square too.
        texture.ReferencePoint = ReferencePoint.Center;
        texture.ScaleX = texture.ScaleY = AmaotoUtil.GetProperScaleX(texture, ArtSize, true);
        texture.Opacity = 1;
        texture.Draw(theme.Panel.X + theme.PanelSize.Width / 2, theme.Panel.Y + theme.PanelSize.Height - ArtSize / 2);
      }

      base.Draw();
    }
  }
}
