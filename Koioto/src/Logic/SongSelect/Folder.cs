/*
 * Holds a song-select folder's name, description and album art string.
 */
namespace Koioto.Logic.SongSelect {
    public class Folder {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Albumart { get; set; }
    }
}
