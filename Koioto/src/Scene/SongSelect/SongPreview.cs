/*
 * Watches the song list's selection on every update. When it changes, any playing music is stopped
 * and disposed. For a chart entry, the first music path in the file reader plugin's chart info is
 * loaded as BGM and played.
 */
using Amaoto;
using Koioto.Logic;
using Koioto.Logic.SongSelect;
using Koioto.Support;

namespace Koioto.Scene.SongSelect
{
  /// <summary>
  /// Plays the music of the selected chart's first section while it stays selected.
  /// </summary>
  internal class SongPreview : Amaoto.Scene
  {
    private SelectableSong? Shown;
    private Sound? Music;

    public override void Disable()
    {
      // Clearing Shown makes the first Update after re-enabling treat the selection as new and
      // start the music again.
      Shown = null;
      Stop();

      base.Disable();
    }

    public override void Update()
    {
      var now = Koioto.SongSelect.SongItem.Now;
      if (now != Shown)
      {
        Shown = now;
        Stop();
        if (now?.Type == SelectableType.Chart)
        {
          // Gives null when the plugin returns no chart info or the chart lists no music; then
          // nothing plays.
          var path = Koioto.FileReaderPlugin.GetChartInfo(Path.GetExtension(now.Info.FilePath), now.Info.FilePath)?.Music.FirstOrDefault();
          if (path != null)
          {
            Music = Koioto.SoundManager.Load(path, SoundType.BGM);
            Music.Play(true);
          }
        }
      }

      base.Update();
    }

    private void Stop()
    {
      Music?.Stop();
      Music?.Dispose();
      Music = null;
    }
  }
}
