namespace Koioto
{
    /// <summary>
    /// Deletes every trace file in Logs except the newest one.
    /// </summary>
    internal static class KeepOnlyLatestLog
    {
        internal static void Remove()
        {
            // Relative to the working directory, which Koioto.Init pins to the executable's folder first.
            var dir = "Logs";
            if (!Directory.Exists(dir))
            {
                return;
            }
            foreach (var file in new DirectoryInfo(dir).GetFiles("*.txt").OrderByDescending(f => f.LastWriteTimeUtc).Skip(1))
            {
                file.Delete();
            }
        }
    }
}
