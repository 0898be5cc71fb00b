using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Koioto.Logic.SongSelect;

namespace Koioto.Logic
{
    /// <summary>
    /// The song list shown on the song select screen, read from the Songs folder beside the exe.
    /// </summary>
    public class InSelectSongs
    {
        /// <summary>
        /// Builds the tree in the background; Songs holds the top level once ProcessTask completes.
        /// </summary>
        public void StartProcess()
        {
            var path = Path.Combine(Environment.CurrentDirectory, "Songs");
            ProcessTask = Task.Run(() => Songs = Directory.Exists(path) ? SelectableSong.GetChildList(path, null) : []);
        }

        public Task ProcessTask { get; private set; }
        public List<SelectableSong> Songs { get; private set; } = [];
    }
}
