/*
 * Toolbar in the bottom-left corner holding a single Info button, which plays the decide sound and
 * opens the KoiotoInfoPanel dialog. Enable builds the button and the row that holds it. Update
 * passes the row whether any dialog is showing. Draw renders the row into its screen and draws
 * that texture at the row's position.
 */
using System.Drawing;
using Amaoto;
using Amaoto.GUI;
using Koioto.Logic;
using Koioto.Support;
using Koioto.Theme;

namespace Koioto.Scene.SongSelect
{
  internal class ToolButtons : Amaoto.Scene
  {
    private Row Buttons;
    private Button KoiotoInfo;

    public override void Enable()
    {
      Amaoto.Texture button = Bridge.CommonAssets.PrimaryButton;

      // Font size and edge are fixed here rather than read from the theme; only the text colour
      // comes from the theme.
      FontRender fontRender = Util.GetFontRenderFromTheme(new Support.Theme.Font { FontSize = 36, EdgeSize = 0 }, Koioto.Theme.General.PrimaryButtonTextColor);

      KoiotoInfo = new(button, fontRender.GetTexture("Info"), width: 120, height: 50);
      KoiotoInfo.Clicked += (sender, e) =>
      {
        Koioto.SystemSound.Decide?.Play(true);
        KoiotoInfoPanel.ShowDialog();
      };

      Size buttonMargin = new(8, 4);
      Buttons = new(new DrawPart[] { KoiotoInfo }, interval: 20);
      Buttons.X = buttonMargin.Width;
      // Anchors the row to the bottom edge; on a 1080-high screen with a 50-high row and a margin
      // of 4, Y is 1026.
      Buttons.Y = Koioto.Theme.General.Height - Buttons.Height - buttonMargin.Height;

      base.Enable();
    }

    public override void Disable()
    {
      Buttons = null;
      KoiotoInfo = null;

      base.Disable();
    }

    public override void Update()
    {
      Buttons.Update(!Koioto.DialogManager.DialogShowing);

      base.Update();
    }

    public override void Draw()
    {
      Buttons.Draw();

      Buttons.Screen.GetTexture().Draw(Buttons.X, Buttons.Y);

      base.Draw();
    }
  }
}
