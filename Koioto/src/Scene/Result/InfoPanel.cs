/*
 * Renders the current song's title and subtitle into an off-screen panel, then draws the panel at
 * its theme position. Enable creates the fonts, the panel buffer and both text textures once. Draw
 * applies the theme again every frame and narrows each text to the width left inside the panel.
 * Disable disposes the textures and the panel.
 */
using Amaoto;
using Amaoto.Animation;
using Koioto.Support.Theme;

namespace Koioto.Scene.Result
{
  internal class InfoPanel : Amaoto.Scene
  {
    private Amaoto.Texture? TitleTexture;
    private Amaoto.Texture? SubTitleTexture;

    private FontRender? TitleFont;
    private FontRender? SubTitleFont;

    private VirtualScreen? Panel;
    private Sequencer? PanelOpacity;
    private Sequencer? PanelPositionX;

    public override void Enable()
    {
      Theme.Result.InfoPanel theme = Koioto.Theme.Result_InfoPanel;

      TitleFont = Support.Util.GetFontRenderFromTheme(theme.TitleFont);
      SubTitleFont = Support.Util.GetFontRenderFromTheme(theme.SubTitleFont);

      Panel = new(theme.PanelSize.Width, theme.PanelSize.Height);

      // A null title or subtitle becomes empty text, so GetTexture is always given a string.
      TitleTexture = TitleFont.GetTexture(Koioto.NowSong.Info.Title ?? "");
      SubTitleTexture = SubTitleFont.GetTexture(Koioto.NowSong.Info.SubTitle ?? "");

      base.Enable();
    }

    public override void Disable()
    {
      TitleFont = null;
      SubTitleFont = null;

      TitleTexture?.Dispose();
      TitleTexture = null;
      SubTitleTexture?.Dispose();
      SubTitleTexture = null;
      Panel?.Dispose();
      Panel = null;

      base.Disable();
    }

    public override void Update()
    {
      base.Update();
    }

    public override void Draw()
    {
      var theme = Koioto.Theme.Result_InfoPanel;
      int panelWidth = theme.PanelSize.Width;

      // Cleared before each redraw so text drawn on the previous frame doesn't pile up in the
      // buffer.
      Panel!.ClearScreen();
      Panel.Draw(() =>
      {
        if (TitleTexture != null)
        {
          Support.Util.SetThemeToTexture(TitleTexture, theme.Title);
          // The theme is applied first so ScaleX starts from the theme value. The factor
          // multiplied in is computed for the width left after the text's X offset; a 600-wide
          // panel with title X of 40 leaves 560.
          TitleTexture.ScaleX *= AmaotoUtil.GetProperScaleX(TitleTexture, panelWidth - theme.Title.X);
          TitleTexture.Draw(theme.Title.X, theme.Title.Y);
        }

        if (SubTitleTexture != null)
        {
          Support.Util.SetThemeToTexture(SubTitleTexture, theme.SubTitle);
          SubTitleTexture.ScaleX *= AmaotoUtil.GetProperScaleX(SubTitleTexture, panelWidth - theme.SubTitle.X);
          SubTitleTexture.Draw(theme.SubTitle.X, theme.SubTitle.Y);
        }
      });

      // Where and how the panel appears comes from theme.Panel, separate from PanelSize, which
      // only sized the buffer.
      Support.Util.SetThemeToTexture(Panel.Texture, theme.Panel);
      Panel.Texture.Draw(theme.Panel.X, theme.Panel.Y);

      base.Draw();
    }
  }
}
