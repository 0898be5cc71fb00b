/*
 * Loads chart-reader plugins from a folder and routes each file to a reader by its extension. The
 * constructor builds an extension-to-reader map in which the first plugin to claim an extension
 * keeps it. The Get methods look up that map and return null when no reader matches.
 * GetInfomationable also turns a reader exception into a user notification and an error trace
 * instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Koioto.Plugin;
using Koioto.Properties;
using Koioto.Support;

namespace Koioto
{
    internal class FileReaderManager
    {
        internal FileReaderManager(string folder)
        {
            FileReaderPlugin = new PluginManager<IChartReadable>();
            FileReaderPlugin.ProcessPlugin(folder);

            FileReaders = new Dictionary<string, IChartReadable>();

            foreach (var fileReadable in FileReaderPlugin.Plugins)
            {
                foreach (var extension in fileReadable.GetExtensions())
                {
                    // Plugins are visited in order, so a later plugin that lists an already
                    // claimed extension is skipped for it. Keys use the dictionary's default
                    // comparer, so ".TJA" and ".tja" are separate keys.
                    if (!FileReaders.ContainsKey(extension))
                        FileReaders.Add(extension, fileReadable);
                }
            }
        }

        internal IChartReadable? GetFileReadable(string extension)
        {
            // An unknown extension gives null instead of a KeyNotFoundException.
            return FileReaders.ContainsKey(extension) ? FileReaders[extension] : null;
        }

        internal ChartMetadata? GetChartInfo(string extension, string filePath)
        {
            var fileReadable = GetFileReadable(extension);
            return fileReadable?.GetChartInfo(filePath);
        }

        internal Playable?[] GetPlayables(string extension, string filePath, Support.FileReader.Courses[] courses)
        {
            var fileReadable = GetFileReadable(extension);

            // The result always has one slot per course, so an empty courses array gives an empty
            // result.
            var result = new Playable[courses.Length];

            // ToArray reads every course before the loop. Slot i matches courses[i], and i is also
            // passed to GetPlayer. With no reader for the extension every slot stays null.
            var players = courses.Select(c => fileReadable?.GetPlayable(filePath, c)).ToArray();

            for (int i = 0; i < players.Length; i++)
                result[i] = players[i]?.GetPlayer(i);

            return result;
        }

        internal SongSelectMetadata? GetInfomationable(string extension, string filePath)
        {
            var fileReadable = GetFileReadable(extension);

            if (fileReadable != null)
            {
                try
                {
                    return fileReadable.GetSelectable(filePath);
                }
                catch (Exception e)
                {
                    // The notification and the trace carry the same message, built from the file
                    // name without its extension and the reader's Name. The full exception goes
                    // only to the trace.
                    Koioto.NotificationManager.AddNotification(new Notification(Common.KoiotoSystem, string.Format(Message.CannotLoadInfomationable, Path.GetFileNameWithoutExtension(filePath), fileReadable.Name)));
                    Koioto.Tracer.Error(string.Format(Message.CannotLoadInfomationable, Path.GetFileNameWithoutExtension(filePath), fileReadable.Name)).Error(e.ToString());
                    // Returning null lets the caller treat an unreadable file like one with no
                    // reader.
                    return null;
                }
            }
            else return null;
        }

        /// <summary>
        /// Keys are the extension strings exactly as each plugin's GetExtensions returns them.
        /// </summary>
        internal Dictionary<string, IChartReadable> FileReaders { get; private set; }
        internal PluginManager<IChartReadable> FileReaderPlugin { get; private set; }
    }
}
