/*
 * Result screen root. It creates five child scenes, registers them and draws them in an order
 * built from the children, the overlay plugins and the theme's result draw order. The app bar's
 * back button plays the cancel sound and changes to song select. Its option button plays the
 * decide sound and launches the current song and course again. Update notifies every overlay
 * plugin before updating the children.
 */
using Koioto.Logic;
using Koioto.Plugin;
using Koioto.Properties;
using Koioto.Support;
using Amaoto;

using LogicDrawOrder = Koioto.Logic.DrawOrder;
using LogicSongSelect = Koioto.Logic.SongSelect;
using Koioto.Support.Theme;

namespace Koioto.Scene.Result
{
  internal class Result : Amaoto.Scene
  {
    internal List<Action> DrawOrder { get; private set; }

    internal Background Background { get; set; }
    internal InfoPanel InfoPanel { get; set; }
    internal AlbumArt AlbumArt { get; set; }
    internal ScorePanel ScorePanel { get; set; }
    internal AppBar AppBar { get; set; }

    public override void Enable()
    {
      Background = new();
      InfoPanel = new();
      AlbumArt = new();
      ScorePanel = new();
      AppBar = new();

      AddChildScene(Background);
      AddChildScene(InfoPanel);
      AddChildScene(AlbumArt);
      AddChildScene(ScorePanel);
      AddChildScene(AppBar);

      // Must follow every AddChildScene call, since the order is built from ChildScene.
      DrawOrder = LogicDrawOrder.GetDrawOrder(ChildScene, Koioto.OverlayPlugin.Plugins, Koioto.Theme.DrawOrder.Result);

      AppBar.Title = Properties.Result.Title;
      AppBar.BackButtonTexture = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "GUI\\Icons\\Back.png"));
      AppBar.OnBackButtonClicked += (sender, e) =>
      {
        Koioto.SystemSound.Cancel?.Play(true);
        SceneChange.Change(Mouse.X, Mouse.Y, null, Koioto.Result, Koioto.SongSelect, Koioto.Loading);
      };
      AppBar.OptionButtonTexture = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "GUI\\Icons\\Refresh.png"));
      AppBar.OnOptionButtonClicked += (sender, e) =>
      {
        Koioto.SystemSound.Decide?.Play(true);
        // Relaunches with Koioto.NowSong and NowSongCourse, the same song and course this result
        // was shown for.
        LogicSongSelect.SongLauncher.Launch(Koioto.NowSong, Koioto.NowSongCourse, Koioto.Result);
      };

      base.Enable();
    }

    public override void Disable()
    {
      base.Disable();
    }

    public override void Update()
    {
      foreach (KoiotoPlugin plugin in Koioto.OverlayPlugin.Plugins) plugin.OnResult();

      // Children are updated here in registration order, while Draw goes through DrawOrder, so
      // update order and draw order can differ.
      foreach (var child in ChildScene) child.Update();
      base.Update();
    }

    public override void Draw()
    {
      foreach (var order in DrawOrder) order();

      base.Draw();
    }
  }
}
