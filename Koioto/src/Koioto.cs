/*
 * Starts the game, runs its frame loop until the window closes, and shuts it down; it also loads
 * overlay plugins from DLLs. Init reads Settings.json, sets the UI culture, builds the managers,
 * theme, DxLib window, shared textures, scenes and plugins, then either launches a chart given on
 * the command line or queues the song-loading scene. Run updates plugins and every scene once per
 * frame and applies any scene change requested through SceneChange only after the frame is
 * flipped. PluginManager asks the user once per plugin type name whether to trust it, keeps the
 * answer in Plugins.json, and loads only trusted types.
 */
using DxLibDLL;
using Amaoto;
using Koioto.Logic;
using Koioto.Logic.SongSelect;
using Koioto.Support;
using Koioto.Plugin;
using Koioto.Scene.Result;

using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;

using NFile = System.IO.File;
using NDirectory = System.IO.Directory;
using NPath = System.IO.Path;

using _Koioto = Koioto.Properties.Common;
using _Message = Koioto.Properties.Message;
using DateTime = System.DateTime;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Koioto
{
    public static class Koioto
    {
        public static string[] Args { get; private set; }
		public static SelectableSong NowSong { get; internal set; }
        public static Support.FileReader.Courses[] NowSongCourse { get; internal set; }
        public static Playable NowPlayer { get; private set; }
        /// <summary>
        /// Each read builds a new FontFamily from Settings.Font, so a font change in Settings shows
        /// up on the next access.
        /// </summary>
        public static FontFamily SystemFont { get { return new FontFamily(Settings.Font); } }
        public static SystemSound SystemSound { get; private set; }
        public static NotificationManager NotificationManager { get; private set; }
        public static SoundManager SoundManager { get; private set; }
        public static PluginManager<KoiotoPlugin> OverlayPlugin { get; private set; }
        internal static FileReaderManager FileReaderPlugin { get; private set; }
        internal static Tracer Tracer { get; private set; }
        public static nint Handle { get; private set; }

        internal static void Init(string[] args)
        {
            Args = args;

            // CurrentDirectory becomes the executable's folder whatever directory the process was
            // started from, so settingsPath and any relative paths resolve there.
            Environment.CurrentDirectory = NPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var settingsPath = NPath.Combine(Environment.CurrentDirectory, "Settings.json");

            Settings = ConfigManager.GetConfig<Support.Settings>(settingsPath);
            ConfigManager.SaveConfig(Settings, settingsPath);

            // The bad language code is kept until the Tracer exists further down, so it can be
            // logged and also shown as a notification.
            string invalidPreferredLanguage = null;
            if (!string.IsNullOrEmpty(Settings.PreferredLanguage))
            {
                try
                {
                    var preferred = new CultureInfo(Settings.PreferredLanguage);
                    // Setting both the current thread and the default for new threads makes
                    // threads created later use the preferred culture as well.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = preferred;
                    CultureInfo.DefaultThreadCurrentUICulture = preferred;
                }
                catch (CultureNotFoundException)
                {
                    invalidPreferredLanguage = Settings.PreferredLanguage;
                }
            }

            CommonAssets = new CommonAssets();
            NotificationManager = new NotificationManager();
            SoundManager = new SoundManager();
            SoundManager.ChangeVolume(Settings.BGMVolume, SoundType.BGM);
            SoundManager.ChangeVolume(Settings.SEVolume, SoundType.SE);
            SoundManager.ChangeVolume(Settings.VoiceVolume, SoundType.Voice);
            SoundManager.ChangeVolume(Settings.MovieVolume, SoundType.Movie);

            // SystemSound is still unassigned here: it loads its sounds through Bridge, so it is
            // created further down and handed to Bridge then.
            Bridge.Init(Assembly.GetExecutingAssembly(), Settings, CommonAssets, SystemSound, NotificationManager, SoundManager);

            // Each launch gets its own log file under Logs, named by the local start time down to
            // the second.
            Tracer = Tracer.GetTracer(NPath.Combine(Bridge.EXEDir, "Logs", $"{DateTime.Now:yyyyMMdd_HHmmss}.txt"));
            if (invalidPreferredLanguage != null)
            {
                Tracer.Error($"Settings.json の preferredLanguage に無効な言語コードが指定されています: \"{invalidPreferredLanguage}\" (OSのロケールにフォールバックします)");
                NotificationManager.AddNotification(new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.InvalidPreferredLanguage, invalidPreferredLanguage)));
            }
            Tracer.Info("Koioto Ver." + Version.Koioto);
            Tracer.Info("https://koioto.example");
            Tracer.Info("Amaoto Ver." + Version.Amaoto);
            Tracer.Info("https://amaoto.example");
            Tracer.Info("DxLib Ver." + Version.DxLib);
            Tracer.Info("https://dxlib.xsrv.jp");

            Tracer.Info("テーマの読み込み開始");
            try
            {
                Theme = new();
            }
            catch (Exception)
            {
                throw new Exception("テーマの読み込みに失敗しました。");
            }
            Tracer.Info("テーマの読み込み終了").Info("読み込んだテーマのディレクトリ: " + Bridge.ThemeDir);

            InSelectSong = new InSelectSongs();
            InPlayerSongs = new InPlayerSongs();

            Tracer.Info("DxLibの初期化開始");
            // DxLibSetUp reads Theme.General for the screen size, so the theme must be loaded
            // first.
            DxLibSetUp();
            Tracer.Info("DxLibの初期化完了");

            // Read after DxLib_Init, when the process has a main window.
            Handle = Process.GetCurrentProcess().MainWindowHandle;

            var osVer = new StringBuilder(512);
            var dxVer = new StringBuilder(512);
            var cpuName = new StringBuilder(512);
            var gpuName = new StringBuilder(512);
            // The discarded out values and the null argument are PC details that are not logged.
            DX.GetPcInfo(osVer, dxVer, cpuName, out _, out _, out _, null, gpuName, out _, out _);

            Tracer.Info("PC 情報の出力開始").Indent()
                .Info($"OS Ver.: {osVer}")
                .Info($"DirectX Ver.: {dxVer}")
                .Info($"CPU 名: {cpuName}")
                .Info($"GPU 名: {gpuName}")
                .UnIndent().Info("PC 情報の出力終了");

            // Writes the startup log so far to disk before the steps that can fail later on.
            Tracer.Flush();

            if (Settings.Discord.Enable)
            {
                Tracer.Info("Discord Rich Presence の初期化開始");
                Logic.DiscordRPC.Init();
                Tracer.Info("Discord Rich Presence の初期化終了");
            }
            // DxLib has to be initialised before textures can be created, which is why the shared
            // GUI and course icon assets load only now.
            CommonAssets.Loading = new AnimateTexture(Util.GetTexturesFromDirectory(NPath.Combine(Bridge.ThemeDir, @"GUI\Loading\"), "*.png"), 60, true);
            CommonAssets.Loading.Play(true);
            CommonAssets.Card = new Texture(NPath.Combine(Bridge.ThemeDir, @"GUI\Card.png"));
            CommonAssets.PrimaryButton = new Texture(NPath.Combine(Bridge.ThemeDir, @"GUI\PrimaryButton.png"));
            CommonAssets.SecondaryButton = new Texture(NPath.Combine(Bridge.ThemeDir, @"GUI\SecondaryButton.png"));
            CommonAssets.Focus = new ResizeableBoxTexture(Theme.General.FocusSliceSize.Width, Theme.General.FocusSliceSize.Height, new Texture(NPath.Combine(Bridge.ThemeDir, @"GUI\Focus.png")));
            CommonAssets.EasyIcon = new Texture(NPath.Combine(Bridge.ThemeDir, @"CourseIcons\Easy.png"));
            CommonAssets.NormalIcon = new Texture(NPath.Combine(Bridge.ThemeDir, @"CourseIcons\Normal.png"));
            CommonAssets.HardIcon = new Texture(NPath.Combine(Bridge.ThemeDir, @"CourseIcons\Hard.png"));
            CommonAssets.OniIcon = new Texture(NPath.Combine(Bridge.ThemeDir, @"CourseIcons\Oni.png"));
            CommonAssets.EditIcon = new Texture(NPath.Combine(Bridge.ThemeDir, @"CourseIcons\Edit.png"));
            
            Tracer.Info("Koioto システムの初期化開始").Indent();
            SystemSound = new SystemSound();
            // From here on Bridge.SystemSound is no longer the null it was given in Bridge.Init.
            Bridge.SystemSound = SystemSound;
            Tracer.Info("システムサウンドの初期化……完了");
            Scene = new();
            Tracer.Info("シーンマネージャーの初期化……完了").UnIndent().Info("Koioto システムの初期化終了");

            Tracer.Info("Direct3D バージョンのチェック開始").Indent();
            var direct3DVersion = DX.GetUseDirect3DVersion();
            // Values 1 and 2 are treated as lacking Direct3D 11; the dialog is shown but startup
            // carries on.
            if (direct3DVersion == 1 || direct3DVersion == 2)
            {
                Tracer.Warn("Direct3D 11 に対応していません");
                Dialog.Direct3D11();
            }
            else { Tracer.Info("Direct3D 11 に対応しています"); }
            Tracer.UnIndent().Info("Direct3D バージョンのチェック終了");

			SceneChanger = new Scene.SceneChanger();
            Notification = new Scene.Notification();
            Screenshot = new Scene.Screenshot();
            SongLoading = new Scene.SongLoading.SongLoading();
            SongSelect = new Scene.SongSelect.SongSelect();
            Player = new Scene.Player.Player();
			Result = new Scene.Result.Result();

            // Run updates and draws Scene.Scenes in list order, so these four come after any scene
            // inserted at index 0, such as SongLoading below.
            DialogManager = new DialogManager();
            Scene.AddScene(DialogManager);
            Scene.AddScene(SceneChanger);
            Scene.AddScene(Notification);
            Scene.AddScene(Screenshot);

            // For example, a theme with MaximumPlayer 2 and Settings.Player 3 gives a notification
            // and play continues with one player. The change is made in memory; Settings.json was
            // written before this point.
            if (Settings.Player > Theme.General.MaximumPlayer)
            {
                Tracer.Error($"テーマが現在のプレイヤー人数 {Settings.Player} に対応していません。");
                var notification = new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.NotSupportNumberOfPlayer, Theme.General.Name, Settings.Player));
                Bridge.NotificationManager.AddNotification(notification);

                Settings.Player = 1;
                Tracer.Error("自動的にプレイヤー人数は 1 に置き換わります。");
            }

            if (Settings.Player > 1)
            {
                // Example: Player 2 with only one entry in PlayingOption.Multiple logs a warning
                // and a notification, but Settings.Player stays 2.
                if (Settings.Player > Settings.PlayingOption.Multiple.Length || Settings.Player > Settings.PlayingKeys.Multiple.Length)
                {
                    Tracer.Warn("Settings.json の playingOption または playingKeys の設定が不足しています。");
                    Tracer.Warn("シングルプレイの設定を代用するため、正常に動作しない可能性があります。");

                    var notification = new Support.Notification(_Koioto.KoiotoSystem, _Message.MissingKeyConfig);
                    Bridge.NotificationManager.AddNotification(notification);
                }
            }

            Loading = new Scene.Loading();

            Tracer.Info("プラグインの初期化開始").Indent().Info("オーバーレイの初期化開始");
            // Each plugin found is enabled and then told the theme's resolution, not the current
            // window size.
            OverlayPlugin = new PluginManager<KoiotoPlugin>();
            OverlayPlugin.ProcessPlugin(NPath.Combine(Bridge.EXEDir, "Plugins"));
            Tracer.Info($"見つかったオーバーレイの数: {OverlayPlugin.Plugins.Count}").Indent();
            foreach (var plugin in OverlayPlugin.Plugins)
            {
                plugin.OnEnable();
                Tracer.Info(plugin.Name + " を有効化");
            }
            Tracer.UnIndent().Info("オーバーレイの初期化終了");

            var windowSize = new Size(Theme.General.Width, Theme.General.Height);
            foreach (var loaded in OverlayPlugin.Plugins)
            {
                loaded.OnChangedResolution(windowSize);
            }

            Tracer.Info("ファイルリーダーの初期化開始");
            // File readers are searched for in the same Plugins folder as overlays.
            FileReaderPlugin = new FileReaderManager(NPath.Combine(Bridge.EXEDir, "Plugins"));
            Tracer.Info($"見つかったファイルリーダーの数: {FileReaderPlugin.FileReaders.Count}").Indent();
            foreach (var reader in FileReaderPlugin.FileReaders)
            {
                Tracer.Info($"{reader.Key}: {reader.Value}");
            }
            Tracer.UnIndent().UnIndent().Info("プラグインの初期化終了");
            // With no reader startup still completes; only the log records it.
            if (FileReaderPlugin.FileReaders.Count <= 0)
            {
                Tracer.Error("譜面読み込みプラグインが 1 つも読み込まれていません。譜面を再生するには 1 つ以上の譜面読み込みプラグインを有効化してください。");
            }
            // The count shown adds overlays and file readers together.
            NotificationManager.AddNotification(new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.EnablePluginCount, OverlayPlugin.Plugins.Count + FileReaderPlugin.FileReaders.Count)));

            // The song list starts building whether or not a file was passed on the command line.
            InSelectSong.StartProcess();
            // A chart or dan file passed as the first argument is launched straight away with
            // every player on the default difficulty (or the nearest one the chart has); any other
            // argument opens the song list as usual.
            if (Args.Length != 0 && !string.IsNullOrEmpty(Args[0]))
            {
                var selectable = new SelectableSong(Args[0]);
                if (selectable.Type == SelectableType.Chart || selectable.Type == SelectableType.Dan)
                {
                    // One difficulty entry per player, so with Settings.Player 2 the array holds
                    // DefaultDifficulty twice.
                    SongLauncher.Launch(selectable, [.. Enumerable.Repeat(Settings.DefaultDifficulty, Settings.Player)]);
                }
                else
                {
                    Scene.InsertScene(SongLoading, 0);
                }
            }
            else { Scene.InsertScene(SongLoading, 0); }
            Tracer.Flush();

            // Run resets and starts this counter at the top of each frame and reads it after the
            // scene change is applied; a value of 100 or more marks that frame as lagging.
            LaggingCounter = new(0, 1000, 1000, false);
        }

        internal static void Exit()
        {
            // Plugins are disabled before scenes, and DxLib_End comes last so every Disable call
            // still runs while DxLib is up.
            Tracer.Info("プラグインの終了開始").Indent();
            foreach (var plugin in OverlayPlugin.Plugins)
            {
                plugin.OnDisable();
                Tracer.Info(plugin.Name + " を無効化");
            }
            Tracer.UnIndent().Info("プラグインの終了終了");
            foreach (var scene in Scene.Scenes) { scene.Disable(); }
            if (Settings.Discord.Enable)
            {
                Tracer.Info("Discord Rich Presence の終了開始");
                Logic.DiscordRPC.Dispose();
                Tracer.Info("Discord Rich Presence の終了終了");
            }
            Tracer.Info("DxLibの終了開始");
            DX.DxLib_End();
            Tracer.Info("DxLibの終了終了");
            Tracer.Flush();
        }

        private static Counter LaggingCounter;
        internal static bool IsLagging { get; private set; }
        internal static void Run()
        {
            // Loops while ProcessMessage returns 0; any other value ends Run and Init's caller
            // moves on to Exit.
            while (DX.ProcessMessage() == 0)
            {
                LaggingCounter.Reset();
                LaggingCounter.Start();
                if (Settings.Discord.Enable)
                {
                    Logic.DiscordRPC.Update();
                }

				Amaoto.Amaoto.Loop();
			
				// The focus events fire only on a change. Focused starts false, so the first
				// active frame raises WindowFocused. Both events pass a null sender and null args.
				var focused = DX.GetWindowActiveFlag() == 1;
                if (!Focused && focused)
                {
                    WindowFocused?.Invoke(null, null);
                }
                else if (Focused && !focused)
                {
                    WindowDefocused?.Invoke(null, null);
                }
                Focused = focused;

                // The frame is drawn to the back buffer, which ScreenFlip shows further down.
                DX.ClearDrawScreen();
                DX.SetDrawScreen(DX.DX_SCREEN_BACK);

                // A dropped chart or dan file launches at once as the command-line argument does;
                // any other file only produces a notification naming it.
                var draggedFile = DnD.Process();
                if (draggedFile != null)
                {
                    SelectableSong s = new(draggedFile);
                    if (s.Type == SelectableType.Chart || s.Type == SelectableType.Dan)
                    {
                        SongLauncher.Launch(s, [.. Enumerable.Repeat(Settings.DefaultDifficulty, Settings.Player)]);
                    }
                    else
                    {
                        NotificationManager.AddNotification(new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.NotFoundLoadablePlugin, NPath.GetFileName(draggedFile))));
                    }
                }

                if (Amaoto.Key.IsPushed(Settings.KeyInput.FullScreen))
                {
                    Logic.Window.Switch();
                }
                // The maximize button goes to full screen, matching the behaviour set in
                // DxLibSetUp.
                if (DX.CheckWindowMaximizeButtonInput(1) == 1)
                {
                    Logic.Window.FullScreen();
                }
                // Each player's own key toggles that player's auto play; the notification counts
                // players from 1, so i = 0 is shown as player 1.
                for (var i = 0; i < Settings.Player; i++)
                {
                    var playingKeys = Settings.PlayingKeys.GetPlayer(i);
                    var playingOption = Settings.PlayingOption.GetPlayer(i);
                    if (Amaoto.Key.IsPushed(playingKeys.SwitchPlayMode))
                    {
                        playingOption.AutoPlay = !playingOption.AutoPlay;
                        Bridge.NotificationManager.AddNotification(new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.SwitchAutoPlay, i + 1, playingOption.AutoPlay ? _Koioto.Enabled : _Koioto.Disabled)));
                    }
                }

                // Overlay plugins get OnUpdate once per frame, before the scenes update and draw.
                foreach (var plugin in OverlayPlugin.Plugins)
                {
                    plugin.OnUpdate();
                }
                // Each scene updates and then draws before the next scene starts, so later scenes
                // in the list draw over earlier ones.
                foreach (var scene in Scene.Scenes)
                {
                    scene.Update();
                    scene.Draw();
                }

                // Runs after all scenes have drawn and before the flip.
                Logic.Screenshot.Update();
                DX.ScreenFlip();
                // Scene changes are applied only here, after the foreach over Scene.Scenes has
                // finished, so the list is never changed while it is being walked.
                ProcessSceneChange();

                LaggingCounter.Tick();
                if (LaggingCounter.Value >= 100)
                {
                    IsLagging = true;
                }
                else
                {
                    IsLagging = false;
                }
            }
        }

        public static event EventHandler WindowFocused;
        public static event EventHandler WindowDefocused;

        /// <summary>
        /// DxLib needs these mode and behaviour flags set before DxLib_Init. Amaoto.Init and
        /// SetSysCommandOffFlag come after it because they use the running library.
        /// </summary>
        private static void DxLibSetUp()
        {
            DX.SetOutApplicationLogValidFlag(DX.FALSE);
            DX.ChangeWindowMode(DX.TRUE);
            DX.SetGraphMode(Theme.General.Width, Theme.General.Height, 32);

            if (Settings.FullScreen)
            {
                Logic.Window.FullScreen();
            }
            else
            {
                Logic.Window.Windowed();
            }
            DX.SetWaitVSyncFlag(Settings.VSync ? DX.TRUE : DX.FALSE);
            DX.SetUseTransColor(DX.FALSE);
            DX.SetChangeScreenModeGraphicsSystemResetFlag(DX.FALSE);
            DX.SetUseDirect3DVersion(DX.DX_DIRECT3D_11);
            DX.SetAlwaysRunFlag(DX.TRUE);
            DX.SetDoubleStartValidFlag(DX.TRUE);
            DX.SetMainWindowClassName(_Koioto.Koioto);
            DX.SetWindowMaximizeButtonBehavior(DX.DX_MAXIMIZEBUTTON_BEHAVIOR_FULLSCREEN);
            DX.SetMultiThreadFlag(DX.TRUE);
            switch (Settings.SoundMode)
            {
                case SoundMode.Default:
                    DX.SetEnableWASAPIFlag(DX.FALSE);
                    break;
                case SoundMode.Shared:
                    DX.SetEnableWASAPIFlag(DX.TRUE, DX.FALSE);
                    break;
                case SoundMode.Exclusive:
                    DX.SetEnableWASAPIFlag(DX.TRUE, DX.TRUE);
                    break;
                case SoundMode.ASIO:
                    DX.SetEnableASIOFlag(DX.TRUE);
                    break;
                // Any other SoundMode value falls back to shared WASAPI, the same as
                // SoundMode.Shared.
                default:
                    DX.SetEnableWASAPIFlag(DX.TRUE, DX.FALSE);
                    break;
            }

            // An empty value makes the window title just WindowTitle.
            PlayingInfo = "";
            if (DX.DxLib_Init() == -1)
            {
                throw new Exception("DX ライブラリの初期化に失敗しました。");
            }
            Amaoto.Amaoto.Init();
            DX.SetSysCommandOffFlag(DX.TRUE);
        }

        /// <summary>
        /// The title is set only through this setter. A non-empty value is put in front, as "value
        /// - " + WindowTitle; an empty one shows WindowTitle alone.
        /// </summary>
        internal static string PlayingInfo { set
            {
                if (value.Length > 0)
                {
                    DX.SetWindowText(value + " - " + WindowTitle);
                }
                else
                {
                    DX.SetWindowText(WindowTitle);
                }
            }
        }

        public static string WindowTitle { get { return _Koioto.Koioto + " Ver." + Version.Koioto; } }

        public static ThemeLoader Theme { get; private set; }

        public static Settings Settings { get; private set; }

        public static CommonAssets CommonAssets { get; private set; }

        public static InSelectSongs InSelectSong { get; private set; }
        public static InPlayerSongs InPlayerSongs { get; private set; }

        public static SceneManager Scene { get; private set; }
        public static Scene.Debug Debug { get; private set; }
        internal static Scene.Loading Loading { get; set; }
        internal static Scene.SceneChanger SceneChanger { get; set; }
        public static Scene.Notification Notification { get; private set; }
        internal static Scene.Screenshot Screenshot { get; private set; }
        public static Scene.SongLoading.SongLoading SongLoading { get; private set; }
        public static Scene.SongSelect.SongSelect SongSelect { get; private set; }
        public static Scene.Player.Player Player { get; private set; }
        internal static Scene.Result.Result Result { get; private set; }

        public static Amaoto.Scene NowScene { get; private set; }
        /// <summary>
        /// Only records the request; ProcessSceneChange applies it after the current frame's
        /// ScreenFlip. A second call within the same frame replaces the first pair.
        /// </summary>
        public static void SceneChange(Amaoto.Scene beforeScene, Amaoto.Scene afterScene)
        {
            BeforeScene = beforeScene;
            AfterScene = afterScene;
        }
        private static Amaoto.Scene BeforeScene;
        private static Amaoto.Scene AfterScene;
        /// <summary>
        /// Cases: both scenes set and beforeScene listed means afterScene is inserted at
        /// beforeScene's index, then beforeScene is removed, so the new scene takes its place in
        /// the order. If afterScene equals beforeScene, the scene is disabled and re-enabled in
        /// place and the method returns without logging. If beforeScene is not listed, afterScene
        /// is appended. A null afterScene only removes beforeScene.
        /// </summary>
        private static void ProcessSceneChange()
        {
            var sceneListChanged = false;
            if (AfterScene != null)
            {
                if (BeforeScene != null && Scene.Scenes.Contains(BeforeScene))
                {
                    if (AfterScene == BeforeScene)
                    {
                        BeforeScene.Disable();
                        BeforeScene = null;
                        AfterScene.Enable();
                        AfterScene = null;
                        return;
                    }
                    Scene.InsertScene(AfterScene, Scene.Scenes.IndexOf(BeforeScene));
                    NowScene = AfterScene;
                }
                else
                {
                    Scene.AddScene(AfterScene);
                    NowScene = AfterScene;
                }
                AfterScene = null;
                // Discord presence follows NowScene, which changes only when a scene is added or
                // inserted.
                if (Settings.Discord.Enable)
                {
                    Logic.DiscordRPC.Presence(NowScene);
                }
                sceneListChanged = true;
            }
            // Runs even when BeforeScene was not in the list, so RemoveScene can be called for a
            // scene that is not there.
            if (BeforeScene != null)
            {
                Scene.RemoveScene(BeforeScene);
                Tracer.Info($"シーン {BeforeScene} を削除しました。");
                BeforeScene = null;
                sceneListChanged = true;
            }

            if (sceneListChanged)
            {
                Tracer.Info("シーンのリスト").Indent();
                foreach (Amaoto.Scene scene in Scene.Scenes)
                {
                    Tracer.Info($"{scene}");
                }
                Tracer.UnIndent();
            }
        }

        internal static DialogManager DialogManager { get; private set; }

        private static bool Focused = false;
    }

    /// <summary>
    /// Holds the plugin instances built by ProcessPlugin, plus the trust lists read from
    /// Plugins.json at construction.
    /// </summary>
    public class PluginManager<T> where T : class
    {
        public List<T> Plugins { get; }

        public PluginManager()
        {
            Plugins = new List<T>();
#pragma warning disable IDE0090 // new( でいいじゃん
            // FilePath's field initializer runs before this constructor body, so it is already
            // set. It uses Bridge.EXEDir, so a PluginManager has to be created after Bridge.Init.
            Json = ConfigManager.GetConfig<Plugins>(FilePath);
#pragma warning restore IDE0090 // new( でいいじゃん
        }

        /// <summary>
        /// Only DLLs directly in folderPath are scanned; subfolders are not searched.
        /// </summary>
        public void ProcessPlugin(string folderPath)
        {
            if (!NDirectory.Exists(folderPath))
            {
                // A missing folder returns before Plugins.json is saved.
                return;
            }

            var pluginFiles = NDirectory.GetFiles(folderPath, "*.dll");

            foreach (var pluginFile in pluginFiles)
            {
                var pluginInfos = LoadPlugin(pluginFile);
                foreach (var pluginInfo in pluginInfos)
                {
                    // Each trusted type is created by its full name through its public
                    // parameterless constructor.
                    Plugins.Add((T)pluginInfo.Assembly.CreateInstance(pluginInfo.ClassName));
                }
            }

            // Saving after every file has been loaded keeps the answers given in this run for
            // later launches.
            ConfigManager.SaveConfig(Json, FilePath);
        }

        Plugins Json;
        readonly string FilePath = NPath.Combine(Bridge.EXEDir, "Plugins.json");

        /// <summary>
        /// Returns the trusted public classes assignable to T found in one DLL. IsPublic is false
        /// for nested types, so plugin classes must be top-level.
        /// </summary>
        List<KoiotoPluginInfo> LoadPlugin(string pluginPath)
        {
            var plugins = new List<KoiotoPluginInfo>();

            try
            {
                var assembly = Assembly.LoadFrom(pluginPath);

                var types = assembly.GetTypes();

                foreach (var type in types)
                {
                    if (type.IsClass && type.IsPublic && typeof(T).IsAssignableFrom(type))
                    {
                        var info = new KoiotoPluginInfo() { Assembly = assembly, ClassName = type.FullName };
                        // The question is asked only for names found in neither list; a dialog
                        // answer other than Yes or No records nothing, so the plugin is skipped
                        // now and asked about again next launch.
                        if (!Json.TrustedPlugin.Contains(type.FullName) && !Json.UntrustedPlugin.Contains(type.FullName))
                        {
                            switch (Dialog.PluginTrust(info))
                            {
                                case DialogResult.Yes:
                                    Json.TrustedPlugin.Add(type.FullName);
                                    break;
                                case DialogResult.No:
                                    Json.UntrustedPlugin.Add(type.FullName);
                                    break;
                            }
                        }
                        // Answers are looked up by the type's full name, so the same name coming
                        // from any DLL reuses the stored answer.
                        if (Json.TrustedPlugin.Contains(type.FullName))
                        {
                            plugins.Add(info);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while loading, reading types or asking about trust ends the scan
                // of this file; types accepted before it are still returned.
                Koioto.NotificationManager.AddNotification(new Support.Notification(_Koioto.KoiotoSystem, string.Format(_Message.CannotInitializePlugin, NPath.GetFileName(pluginPath))));
            }

            return plugins;
        }
    }

    /// <summary>
    /// Pairs a loaded assembly with a type name, used both for the trust dialog and to create the
    /// instance.
    /// </summary>
    public class KoiotoPluginInfo
    {
        public Assembly Assembly { get; set; }
        public string ClassName { get; set; }
    }

    public class Plugins
    {
        /// <summary>
        /// Both lists start empty, so a new Plugins object holds no decisions.
        /// </summary>
        public List<string> TrustedPlugin { get; set; } = [];
        public List<string> UntrustedPlugin { get; set; } = [];
    }
}
