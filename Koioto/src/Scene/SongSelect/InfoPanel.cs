using Amaoto;
using Koioto.Logic.SongSelect;
using Koioto.Support;
using Koioto.Support.Theme;

namespace Koioto.Scene.SongSelect
{
  /// <summary>
  /// Title, subtitle, artist and BPM of the selected entry, placed relative to the theme's panel.
  /// </summary>
  internal class InfoPanel : Amaoto.Scene
  {
    private SelectableSong? Shown;
    private FontRender? TitleFont;
    private FontRender? SubTitleFont;
    private FontRender? ArtistFont;
    private FontRender? BPMFont;
    private (Amaoto.Texture Texture, NormalTexture Theme)[] Texts = [];

    public override void Enable()
    {
      var theme = Koioto.Theme.SongSelect_InfoPanel;
      TitleFont = Util.GetFontRenderFromTheme(theme.TitleFont);
      SubTitleFont = Util.GetFontRenderFromTheme(theme.SubTitleFont);
      ArtistFont = Util.GetFontRenderFromTheme(theme.ArtistFont);
      BPMFont = Util.GetFontRenderFromTheme(theme.BPMFont);

      base.Enable();
    }

    public override void Disable()
    {
      Shown = null;
      SetTexts(null);

      base.Disable();
    }

    public override void Update()
    {
      var now = Koioto.SongSelect.SongItem.Now;
      if (now != Shown)
      {
        Shown = now;
        SetTexts(now?.Info);
      }

      base.Update();
    }

    private void SetTexts(SongSelectMetadata? info)
    {
      foreach (var (texture, _) in Texts) texture.Dispose();
      var theme = Koioto.Theme.SongSelect_InfoPanel;
      // A missing value is drawn as empty text; BPM is shown only when the chart gives one.
      Texts = info == null ? [] : [
        (TitleFont!.GetTexture(info.Title ?? ""), theme.Title),
        (SubTitleFont!.GetTexture(info.SubTitle ?? ""), theme.SubTitle),
        (ArtistFont!.GetTexture(info.Artist ?? ""), theme.Artist),
        (BPMFont!.GetTexture(info.BPM is double bpm ? $"BPM {bpm}" : ""), theme.BPM),
      ];
    }

    public override void Draw()
    {
      var theme = Koioto.Theme.SongSelect_InfoPanel;
      foreach (var (texture, textTheme) in Texts)
      {
        Util.SetThemeToTexture(texture, textTheme);
        // Squeezed to fit between equal margins on both sides of the panel.
        texture.ScaleX *= AmaotoUtil.GetProperScaleX(texture, theme.PanelSize.Width - textTheme.X * 2);
        texture.Draw(theme.Panel.X + textTheme.X, theme.Panel.Y + textTheme.Y);
      }

      base.Draw();
    }
  }
}
