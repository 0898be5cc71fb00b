/*
 * Song select root. It creates seven child scenes and draws them in the order from the theme and
 * overlay plugins. It wires the app bar's option button to the playing options dialog. The
 * logic-side song list is set up after base.Enable and destroyed before base.Disable. Update
 * notifies every overlay plugin, then updates each child in registration order.
 */
using Koioto.Logic;
using Koioto.Plugin;
using Koioto.Properties;
using Koioto.Support;
using Koioto.Theme;
using Amaoto;

using LogicDrawOrder = Koioto.Logic.DrawOrder;
using LogicSongSelect = Koioto.Logic.SongSelect;

namespace Koioto.Scene.SongSelect
{
  public class SongSelect : Amaoto.Scene
  {
    internal List<Action> DrawOrder { get; private set; }

    internal Background Background { get; set; }
    internal SongItems SongItem { get; set; }
    internal AlbumArt AlbumArt { get; set; }
    internal InfoPanel InfoPanel { get; set; }
    internal AppBar AppBar { get; set; }
    internal SongPreview SongPreview { get; set; }
    internal ToolButtons ToolButtons { get; set; }

    public override void Enable()
    {
      Background = new();
      SongItem = new();
      AlbumArt = new();
      InfoPanel = new();
      AppBar = new();
      SongPreview = new();
      ToolButtons = new();

      AddChildScene(Background);
      AddChildScene(SongItem);
      AddChildScene(AlbumArt);
      AddChildScene(InfoPanel);
      AddChildScene(AppBar);
      AddChildScene(SongPreview);
      AddChildScene(ToolButtons);

      // Built only after all seven children are registered, because the order is derived from
      // ChildScene.
      DrawOrder = LogicDrawOrder.GetDrawOrder(ChildScene, Koioto.OverlayPlugin.Plugins, Koioto.Theme.DrawOrder.SongSelect);

      AppBar.Title = Properties.SongSelect.Title;
      AppBar.OptionButtonTexture = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "GUI\\Icons\\Settings.png"));
      // Plays the decide sound, then opens the playing options dialog.
      AppBar.OnOptionButtonClicked += (sender, e) =>
      {
        Koioto.SystemSound.Decide?.Play(true);
        LogicSongSelect.PlayingOptions.ShowDialog();
      };

      // シーンを有効化
      base.Enable();

      // プレビュー関連処理
      LogicSongSelect.SongItem.Init();
      // Runs after the logic side's song list is initialised so the current song it reports is
      // already set up.
      SongItem.UpdateNowSong();
    }

    public override void Disable()
    {
      // Torn down before base.Disable so the logic side's song list is released while child scenes
      // still exist.
      LogicSongSelect.SongItem.Destroy();

      base.Disable();
    }

    public override void Update()
    {
      foreach (KoiotoPlugin plugin in Koioto.OverlayPlugin.Plugins) plugin.OnSongSelect();

      // Update follows registration order; drawing follows DrawOrder instead.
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
