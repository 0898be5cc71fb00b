/*
 * Moves through the song tree, either sideways through a song's siblings, wrapping at both ends,
 * or up or down one level. Siblings are the parent's ChildList, or the given top-level list for a
 * song with no parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Koioto.Logic.SongSelect
{
    internal static class SongManager
    {
        /// <summary>
        /// In a 3-item list, index 1 gives index 2, and index 2 wraps to the first. A song not
        /// found in the list also yields the first item; First throws on an empty list.
        /// </summary>
        internal static SelectableSong GetNextSong(SelectableSong song, List<SelectableSong> songList)
        {
            var list = song.Parent != null ? song.Parent.ChildList : songList;
            if (list.Contains(song))
            {
                if (list.IndexOf(song) + 1 >= list.Count)
                    return list.First();
                return list[list.IndexOf(song) + 1];
            }
            return list.First();
        }

        /// <summary>
        /// Mirror of GetNextSong: index 0 wraps to the last item, and a song not found yields the
        /// last.
        /// </summary>
        internal static SelectableSong GetPrevSong(SelectableSong song, List<SelectableSong> songList)
        {
            var list = song.Parent != null ? song.Parent.ChildList : songList;
            if (list.Contains(song))
            {

                if (list.IndexOf(song) <= 0)
                    return list.Last();
                return list[list.IndexOf(song) - 1];
            }
            return list.Last();
        }

        /// <summary>
        /// Entering a folder lands on its first child; a song with no children returns itself.
        /// </summary>
        internal static SelectableSong GetChildSong(SelectableSong song)
        {
            if (song.ChildList != null && song.ChildList.Count > 0)
            {
                return song.ChildList.First();
            }
            return song;
        }

        /// <summary>
        /// Returns the song itself when there is no parent to go up to.
        /// </summary>
        internal static SelectableSong GetParentSong(SelectableSong song)
        {
            if(song.Parent != null && song.Parent.ChildList.Count > 0)
            {
                return song.Parent;
            }
            return song;
        }
    }
}
