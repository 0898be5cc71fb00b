using Amaoto;
using Koioto.Logic;
using Koioto.Logic.SongSelect;
using Koioto.Support.GUI;

using LogicSongSelect = Koioto.Logic.SongSelect;

namespace Koioto.Scene.SongSelect
{
  /// <summary>
  /// The song list: a tile per entry around the selected one, moved through with the keys.
  /// </summary>
  internal class SongItems : Amaoto.Scene
  {
    internal SelectableSong? Now { get; private set; }

    private Dictionary<SelectableSong, LogicSongSelect.SongItem>? Items;

    public override void Enable()
    {
      // Back from play, the song just played stays selected.
      var songs = Koioto.InSelectSong.Songs;
      Now = Koioto.NowSong != null && (Koioto.NowSong.Parent?.ChildList ?? songs).Contains(Koioto.NowSong) ? Koioto.NowSong : songs.FirstOrDefault();
      Items = [];

      base.Enable();
    }

    public override void Disable()
    {
      Items = null;

      base.Disable();
    }

    /// <summary>
    /// Tells the overlay plugins about the selected chart, with every player on the default course.
    /// </summary>
    internal void UpdateNowSong()
    {
      if (Now?.Type != SelectableType.Chart) return;
      var extension = Path.GetExtension(Now.Info.FilePath);
      var playables = Koioto.FileReaderPlugin.GetPlayables(extension, Now.Info.FilePath, [.. Enumerable.Repeat(Koioto.Settings.DefaultDifficulty, Koioto.Settings.Player)]);
      var chartInfo = Koioto.FileReaderPlugin.GetChartInfo(extension, Now.Info.FilePath);
      foreach (var plugin in Koioto.OverlayPlugin.Plugins) plugin.OnSelectedSong(playables, chartInfo, []);
    }

    public override void Update()
    {
      var keys = Koioto.Settings.KeyInput;
      // Keys go to the dialog while one is shown.
      if (Now != null && !Koioto.DialogManager.DialogShowing)
      {
        if (Key.IsPushed(keys.Up)) Select(SongManager.GetPrevSong(Now, Koioto.InSelectSong.Songs), Koioto.SystemSound.Select);
        else if (Key.IsPushed(keys.Down)) Select(SongManager.GetNextSong(Now, Koioto.InSelectSong.Songs), Koioto.SystemSound.Select);
        else if (Key.IsPushed(keys.Cancel)) Select(SongManager.GetParentSong(Now), Koioto.SystemSound.Cancel);
        else if (Key.IsPushed(keys.Decide) && Now.Type == SelectableType.Folder) Select(SongManager.GetChildSong(Now), Koioto.SystemSound.Decide);
        else if (Key.IsPushed(keys.Decide) && Now.Type == SelectableType.Chart)
        {
          Koioto.SystemSound.Decide?.Play(true);
          var (dialog, column, next, _, buttons) = new SelectCourse().ShowDialog(Koioto.Settings.Player, Now.Info);
          Koioto.DialogManager.Add(dialog, new GUIFocus(column, child: buttons.FirstOrDefault() ?? next));
        }
      }

      base.Update();
    }

    private void Select(SelectableSong song, Sound? sound)
    {
      if (song == Now) return;
      sound?.Play(true);
      Now = song;
      UpdateNowSong();
    }

    public override void Draw()
    {
      if (Now != null)
      {
        var theme = Koioto.Theme.SongSelect_SongItem;
        var general = Koioto.Theme.General;
        var list = Now.Parent?.ChildList ?? Koioto.InSelectSong.Songs;
        var now = list.IndexOf(Now);
        // Enough tiles above and below the selected one to fill the screen's height.
        var range = general.Height / theme.ItemHeight / 2 + 1;
        for (var i = Math.Max(0, now - range); i <= Math.Min(list.Count - 1, now + range); i++)
        {
          if (!Items!.TryGetValue(list[i], out var item)) Items[list[i]] = item = new(list[i]);
          // Position counts tiles from the selected one, which sits in the middle of the right half.
          item.Position = i - now;
          item.Size = theme.ItemHeight;
          item.X = general.Width - theme.ItemWidth;
          item.Y = (int)((general.Height - item.Size) / 2 + item.Position * item.Size);
          item.Draw();
          item.Screen.Texture.Draw(item.X, item.Y);
        }
      }

      base.Draw();
    }
  }
}
