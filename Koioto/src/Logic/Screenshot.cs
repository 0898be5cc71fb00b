using Amaoto;
using DxLibDLL;
using Koioto.Support;

namespace Koioto.Logic;

/// <summary>
/// Saves the screen as a PNG file in Screenshots beside the executable when the screenshot key is
/// pressed.
/// </summary>
internal static class Screenshot
{
    /// <summary>
    /// Called after every scene has drawn, so the file holds the whole frame.
    /// </summary>
    internal static void Update()
    {
        if (!Key.IsPushed(Koioto.Settings.KeyInput.Screenshot)) return;
        var path = Path.Combine(Bridge.EXEDir, "Screenshots", $"{DateTime.Now:yyyyMMdd_HHmmss_fff}.png");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        DX.GetDrawScreenSize(out var width, out var height);
        DX.SaveDrawScreenToPNG(0, 0, width, height, path);
        Koioto.Tracer.Info("スクリーンショットを保存しました: " + path);
        Koioto.NotificationManager.AddNotification(new(Properties.Common.KoiotoSystem, string.Format(Properties.Message.Screenshot, Path.GetFileName(path))));
        Koioto.Screenshot.Flash();
    }
}
