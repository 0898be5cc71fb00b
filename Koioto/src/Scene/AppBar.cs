using Amaoto;
using Amaoto.GUI;
using Koioto.Support;

namespace Koioto.Scene
{
  /// <summary>
  /// Bar along the top of a screen: the back button on the left, then the title, and the option
  /// button on the right. A button is shown only when its texture was set before Enable.
  /// </summary>
  internal class AppBar : Amaoto.Scene
  {
    private const int BarHeight = 80;

    internal string Title { get; set; }
    internal Amaoto.Texture OptionButtonTexture { get; set; }
    internal Amaoto.Texture BackButtonTexture { get; set; }

    internal event EventHandler OnOptionButtonClicked;
    internal event EventHandler OnBackButtonClicked;

    private Container Bar;

    public override void Enable()
    {
      int width = Koioto.Theme.General.Width;
      Bar = new(width, BarHeight, System.Drawing.Color.FromArgb(128, 0, 0, 0));

      // Square buttons as tall as the bar, with the icon centred on the secondary button look.
      int titleX = 20;
      if (BackButtonTexture != null)
      {
        Button back = new(Bridge.CommonAssets.SecondaryButton, BackButtonTexture, BarHeight, BarHeight);
        back.Clicked += (sender, e) => OnBackButtonClicked?.Invoke(this, EventArgs.Empty);
        Bar.Child.Add(back);
        titleX += BarHeight;
      }
      if (OptionButtonTexture != null)
      {
        Button option = new(Bridge.CommonAssets.SecondaryButton, OptionButtonTexture, BarHeight, BarHeight) { X = width - BarHeight };
        option.Clicked += (sender, e) => OnOptionButtonClicked?.Invoke(this, EventArgs.Empty);
        Bar.Child.Add(option);
      }

      FontRender font = Util.GetFontRenderFromTheme(new Support.Theme.Font { FontSize = 40, EdgeSize = 0 }, new Support.Theme.Color { Red = 255, Green = 255, Blue = 255 });
      Image title = new(font.GetTexture(Title ?? ""));
      title.X = titleX;
      title.Y = (BarHeight - title.Height) / 2;
      Bar.Child.Add(title);

      base.Enable();
    }

    public override void Disable()
    {
      Bar = null;

      base.Disable();
    }

    public override void Update()
    {
      // Clicks are ignored while a dialog is showing over the screen.
      Bar.Update(!Koioto.DialogManager.DialogShowing);

      base.Update();
    }

    public override void Draw()
    {
      Bar.Draw();
      Bar.Screen.GetTexture().Draw(Bar.X, Bar.Y);

      base.Draw();
    }
  }
}
