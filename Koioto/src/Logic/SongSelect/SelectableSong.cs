using System.Collections.Generic;
using System.IO;
using System.Linq;
using Koioto.Support;
using Talsadex.Text;

namespace Koioto.Logic.SongSelect
{
    /// <summary>
    /// An entry of the song list: a folder (with its entries), a chart a reader claims, or invalid.
    /// </summary>
    public class SelectableSong
    {
        public SelectableSong(string path)
        {
            if (Directory.Exists(path))
            {
                Type = SelectableType.Folder;
                // Name, description and art come from Folder.json when the folder has one.
                var folder = ConfigManager.GetConfig<Folder>(Path.Combine(path, "Folder.json"));
                Info = new SongSelectMetadata()
                {
                    Title = folder.Name ?? Path.GetFileName(path),
                    SubTitle = folder.Description,
                    AlbumartPath = folder.Albumart != null ? Path.Combine(path, folder.Albumart) : null,
                    FilePath = path,
                };
                ChildList = GetChildList(path, this);
            }
            else if (Koioto.FileReaderPlugin.GetFileReadable(Path.GetExtension(path)) != null)
            {
                Type = SelectableType.Chart;
                Info = Koioto.FileReaderPlugin.GetInfomationable(Path.GetExtension(path), path);
            }
        }

        /// <summary>
        /// A folder's entries: folders first, each group in natural order. Invalid entries and charts
        /// whose information could not be read are left out.
        /// </summary>
        internal static List<SelectableSong> GetChildList(string path, SelectableSong parent)
        {
            var comparer = new NaturalComparer();
            return Directory.GetDirectories(path).OrderBy(Path.GetFileName, comparer)
                .Concat(Directory.GetFiles(path).OrderBy(Path.GetFileName, comparer))
                .Select(p => new SelectableSong(p) { Parent = parent })
                .Where(s => s.Info != null).ToList();
        }

        public SelectableType Type { get; private set; }
        public SongSelectMetadata Info { get; private set; }
        public SelectableSong Parent { get; private set; }
        public List<SelectableSong> ChildList { get; private set; }
    }
}
