using Amaoto;
using DxLibDLL;
using Koioto.Support.FileReader;
using System;
using System.Linq;

namespace Koioto.Logic.SongSelect
{
    internal static class SongLauncher
    {
        /// <summary>
        /// Only charts and dan entries start play; folders and other types are ignored.
        /// </summary>
        internal static void Launch(SelectableSong s, Courses[] courses, Amaoto.Scene from)
        {
            if (s.Type != SelectableType.Chart && s.Type != SelectableType.Dan) return;
            Koioto.NowSong = s;
            // A course the chart lacks gives way to the nearest one it has: the highest below it,
            // else the lowest above it.
            Koioto.NowSongCourse = courses.Select(c => Enum.GetValues(typeof(Courses)).Cast<Courses>()
                .Where(h => s.Info[h] != null).OrderBy(h => h > c).ThenBy(h => Math.Abs(h - c)).First()).ToArray();
            // Scene change starts from the mouse position and loads the song through the prepare
            // and loading scenes.
            SceneChange.Change(Mouse.X, Mouse.Y, () => Koioto.InPlayerSongs.LoadProcess(), from, Koioto.Player, [new Scene.SongPrepare.SongPrepare(), Koioto.Loading]);
        }

        /// <summary>
        /// Launches from the song select scene.
        /// </summary>
        internal static void Launch(SelectableSong s, Courses[] courses)
        {
            Launch(s, courses, Koioto.SongSelect);
        }
    }
}
