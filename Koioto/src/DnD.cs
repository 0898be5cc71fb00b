/*
 * Polls DxLib for a dropped file: Process returns the path of one dropped file and clears DxLib's
 * drop list, or null when nothing is queued.
 */
using DxLibDLL;
using System.Text;

namespace Koioto
{
    public static class DnD
    {
        internal static string? Process()
        {
            if (HasFile())
                return GetFilePath();

            return null;
        }

        private static bool HasFile()
        {
            return DX.GetDragFileNum() > 0;
        }

        private static string GetFilePath()
        {
            // A capacity of 260 characters is the classic Windows path length.
            var sb = new StringBuilder(260);
            DX.GetDragFilePath(sb);
            DX.DragFileInfoClear();
            return sb.ToString();
        }
    }
}
