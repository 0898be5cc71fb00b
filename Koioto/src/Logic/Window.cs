/*
 * Switches the game window between a borderless full-screen layout and a normal resizable window
 * through DxLib, tracking the current mode in IsFullScreen for Switch to toggle. Both modes first
 * pick a reference point (the window centre, or the mouse before DxLib is initialised) to choose
 * which monitor to use. Full screen keeps the theme's aspect ratio, stretching to the whole screen
 * when ratios match and otherwise letterboxing the largest fitting size. Windowed mode scales the
 * theme size to the configured window height and centres it.
 */
namespace Koioto.Logic {
    using System.Drawing;
    using System.Windows.Forms;
    using Amaoto;
    using static global::Koioto.Koioto;
    using global::Koioto.Theme;
    using DxLibDLL;

    internal static class Window {
        /// <summary>
        /// Set only at the end of FullScreen and Windowed, so it reflects the last completed
        /// switch.
        /// </summary>
        internal static bool IsFullScreen { get; private set; }

        internal static void FullScreen() {
            // 座標、各画面解像度あたりを取って
            var (nowPosX, nowPosY) = GetProperPosition();
            // Resizing is disabled in full screen and re-enabled in Windowed.
            DX.SetWindowSizeChangeEnableFlag(DX.FALSE);
            DX.SetWindowStyleMode(2);
            DX.SetUseDisplayIndex(-1);

            // 新しい画面の座標とかを取る
            var (screenW, screenH) = GetScreenSize();
            var display = Screen.FromPoint(new Point(nowPosX, nowPosY));
            var currentRatio = GetAspectRatio(screenW, screenH);
            var koiotoRatio = GetAspectRatio(Theme.General.Width, Theme.General.Height);

            // Ratios compare reduced pairs, so 1920x1080 and 1280x720 both reduce to (16, 9) and
            // match.
            if (currentRatio == koiotoRatio) {
                DX.SetWindowSize(screenW, screenH);
                DX.SetWindowPosition(display.Bounds.X, display.Bounds.Y);
            } else {
                var (max_w, max_h) = GetMaximumSize(
                    new Size(screenW, screenH),
                    new Size(Theme.General.Width, Theme.General.Height)
                );

                // Only one axis can have spare room; e.g. a 1440x1080 result on a 1920x1080 screen
                // is shifted right by (1920-1440)/2 = 240.
                DX.SetWindowSize(max_w, max_h);
                if (max_w < screenW) DX.SetWindowPosition(display.Bounds.X + (screenW - max_w) / 2, display.Bounds.Y);
                else DX.SetWindowPosition(display.Bounds.X, display.Bounds.Y + (screenH - max_h) / 2);
            }

            _ = Tracer.Info("フルスクリーンモード切り替え開始").Indent() // 開始
            .Info($"Koioto のサイズ: {Theme.General.Width}x{Theme.General.Height}")
            .Info($"使用する画面: {display}")
            .UnIndent().Info("フルスクリーンモード切り替え終了").Flush(); // 終了

            // The hint about the exit key is posted only once DxLib reports it is initialised.
            if (DX.DxLib_IsInit() == 1) NotificationManager.AddNotification(new(
                Properties.Common.KoiotoSystem,
                string.Format(
                    Properties.Message.ExitFullscreen,
                    Key.GetKeyCodeString(Settings.KeyInput.FullScreen))));
            IsFullScreen = true;
        }

        internal static void Windowed() {
            // 同上
            var (nowPosX, nowPosY) = GetProperPosition();
            DX.SetWindowSizeChangeEnableFlag(DX.TRUE);
            DX.SetWindowStyleMode(7);
            DX.SetUseDisplayIndex(-1);

            // 「設定されたウィンドウサイズをもとに、一番矩形に近いサイズ」を取得
            double ratio = 1d * Settings.WindowHeight / Theme.General.Height;
            double width = Theme.General.Width * ratio;

            DX.SetWindowSize((int)width, Settings.WindowHeight);
            var display = Screen.FromPoint(new(nowPosX, nowPosY));
            // Centres the window inside the bounds of the monitor that contains the reference
            // point.
            DX.SetWindowPosition(display.Bounds.X + (display.Bounds.Width - (int)width) / 2,
                display.Bounds.Y + (display.Bounds.Height - Settings.WindowHeight) / 2);

            _ = Tracer.Info("ウィンドウモード切り替え開始").Indent() // 開始
                .Info($"Koioto のサイズ: {Theme.General.Width}x{Theme.General.Height}")
                .Info($"使用する画面: {display}")
                .UnIndent().Info("ウィンドウモード切り替え終了").Flush(); // 終了
            IsFullScreen = false;
        }

        internal static void Switch() {
            if (IsFullScreen) Windowed();
            else FullScreen();
        }

        internal static (int, int) GetScreenSize() {
            // Only the width and height reported by GetDefaultState are kept; the remaining
            // outputs are discarded.
            _ = DX.GetDefaultState(out var screenW, out var screenH, out _, out _, out _, out _, out _, out _, out _, out _);
            return (screenW, screenH);
        }

        internal static (int L, int T, int R, int B) GetWindowEdge() {
            _ = DX.GetWindowEdgeWidth(out var l, out var t, out var r, out var b);
            return (l, t, r, b);
        }

        /// <summary>
        /// Returns the point used to choose a monitor: the current window's centre once DxLib is
        /// initialised, otherwise the mouse position.
        /// </summary>
        private static (int, int) GetProperPosition() {
            // ウィンドウの位置を取る(フルスクリーンの場合はマウスの位置を取る)
            if (DX.DxLib_IsInit() == 1) {
                _ = DX.GetWindowPosition(out int posX, out int posY);
                _ = DX.GetWindowSize(out int width, out int height);
                return (posX + width / 2, posY + height / 2);
            } else {
                _ = DX.GetMousePoint(out int posX, out int posY);
                return (posX, posY);
            }
        }

        private static (int, int) GetAspectRatio(int width, int height) {
            // Euclid's algorithm; dividing by the gcd reduces the pair, e.g. 1920 and 1080 share
            // 120 and give (16, 9).
            static int gcd(int x, int y) => y != 0 ? gcd(y, x % y) : x;
            int g = gcd(width, height);
            return (width / g, height / g);
        }

        /// <summary>
        /// Returns the largest integer size with originalSize's proportions that fits inside
        /// objectiveSize.
        /// </summary>
        private static (int, int) GetMaximumSize(Size objectiveSize, Size originalSize) {
            bool objectiveIsLandscape = objectiveSize.Width >= objectiveSize.Height;
            bool originalIsLandscape = originalSize.Width >= originalSize.Height;
            int longerSideInObjective = objectiveIsLandscape ? objectiveSize.Width : objectiveSize.Height;
            int shorterSideInObjective = objectiveIsLandscape ? objectiveSize.Height : objectiveSize.Width;
            int longerSideInOriginal = originalIsLandscape ? originalSize.Width : originalSize.Height;
            double ratio;
            // The first ratio picks the objective side matching the original's longer side in
            // orientation before the cap below.
            if (objectiveIsLandscape) {
                if (originalIsLandscape) ratio = 1.0 * longerSideInObjective / longerSideInOriginal;
                else ratio = 1.0 * shorterSideInObjective / longerSideInOriginal;
            } else {
                if (originalIsLandscape) ratio = 1.0 * shorterSideInObjective / longerSideInOriginal;
                else ratio = 1.0 * longerSideInObjective / longerSideInOriginal;
            }

            // The longer sides alone can overshoot the other side (a 4:3 game on a 16:9 screen), so the
            // scale is also capped by both sides.
            ratio = Math.Min(ratio, Math.Min(1.0 * objectiveSize.Width / originalSize.Width, 1.0 * objectiveSize.Height / originalSize.Height));

            // Worked case: objective 1920x1080 and original 1280x960 give 1920/1280 = 1.5 first,
            // capped to 1080/960 = 1.125, so the result is 1440x1080; the casts truncate toward
            // zero.
            return ((int)(originalSize.Width * ratio), (int)(originalSize.Height * ratio));
        }
    }
}
