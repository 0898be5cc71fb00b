// Stands in for DxLib (DxLibDotNet.dll): no window, drawing or sound; keeps what callers read back, input from standard input.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

namespace DxLibDLL;

public static partial class DX
{
    public const int TRUE = 1, FALSE = 0, DX_SCREEN_BACK = -2, DX_DIRECT3D_11 = 3, DX_MAXIMIZEBUTTON_BEHAVIOR_FULLSCREEN = 1;
    public const int DX_BLENDMODE_NOBLEND = 0, DX_BLENDMODE_ALPHA = 1, DX_PLAYTYPE_BACK = 1, DX_PLAYTYPE_LOOP = 3;
    public const int DX_GRAPH_FILTER_GAUSS = 1, DX_GRAPH_FILTER_HSB = 5, MOUSE_INPUT_LEFT = 1;

    private static readonly Stopwatch Clock = Stopwatch.StartNew();
    private static readonly ConcurrentDictionary<string, object> Flags = new();

    public static long GetNowHiPerformanceCount() => Clock.ElapsedTicks * 1000000 / Stopwatch.Frequency;

    // Keeps a setting under the name of the DX method that set it.
    private static int Set(object value, [CallerMemberName] string name = "")
    {
        Flags[name] = value;
        return 0;
    }

    private static T Get<T>(string name, T otherwise) => Flags.TryGetValue(name, out var v) ? (T)v : otherwise;

    public static int SetOutApplicationLogValidFlag(int flag) => Set(flag);
    public static int ChangeWindowMode(int flag) => Set(flag);
    public static int SetWaitVSyncFlag(int flag) => Set(flag);
    public static int SetUseTransColor(int flag) => Set(flag);
    public static int SetChangeScreenModeGraphicsSystemResetFlag(int flag) => Set(flag);
    public static int SetUseDirect3DVersion(int version) => Set(version);
    public static int GetUseDirect3DVersion() => Get(nameof(SetUseDirect3DVersion), DX_DIRECT3D_11);
    public static int SetAlwaysRunFlag(int flag) => Set(flag);
    public static int SetDoubleStartValidFlag(int flag) => Set(flag);
    public static int SetMainWindowClassName(string name) => Set(name);
    public static int SetWindowMaximizeButtonBehavior(int behavior) => Set(behavior);
    public static int SetMultiThreadFlag(int flag) => Set(flag);
    public static int SetEnableWASAPIFlag(int flag, int isExclusive = TRUE) => Set((flag, isExclusive));
    public static int SetEnableASIOFlag(int flag) => Set(flag);
    public static int SetSysCommandOffFlag(int flag) => Set(flag);
    public static int SetUseDisplayIndex(int index) => Set(index);
    public static int SetWindowSizeChangeEnableFlag(int flag) => Set(flag);
    public static int SetWindowStyleMode(int mode) => Set(mode);
    public static int SetDragFileValidFlag(int flag) => Set(flag);
    public static int SetGraphMode(int width, int height, int colorBitDepth) => Set(new Size(width, height));
    private static Size GraphMode => Get(nameof(SetGraphMode), new Size(640, 480));
    public static int SetWindowSize(int width, int height) => Set(new Size(width, height));
    public static int SetWindowPosition(int x, int y) => Set(new Point(x, y));

    public static int GetWindowSize(out int width, out int height)
    {
        var size = Get(nameof(SetWindowSize), GraphMode);
        (width, height) = (size.Width, size.Height);
        return 0;
    }

    public static int GetWindowPosition(out int x, out int y)
    {
        var p = Get(nameof(SetWindowPosition), Point.Empty);
        (x, y) = (p.X, p.Y);
        return 0;
    }

    // A borderless window (style 2) has no edge; the other styles a frame and a title bar.
    public static int GetWindowEdgeWidth(out int left, out int top, out int right, out int bottom)
    {
        (left, top, right, bottom) = Get(nameof(SetWindowStyleMode), 0) != 2 ? (8, 31, 8, 8) : (0, 0, 0, 0);
        return 0;
    }

    // A 1920 x 1080 desktop at 60 Hz.
    public static int GetDefaultState(out int sizeX, out int sizeY, out int colorBitDepth, out int refreshRate,
        out int leftTopX, out int leftTopY, out int pixelSizeX, out int pixelSizeY, out int xDpi, out int yDpi)
    {
        (sizeX, sizeY, colorBitDepth, refreshRate, leftTopX, leftTopY) = (1920, 1080, 32, 60, 0, 0);
        (pixelSizeX, pixelSizeY, xDpi, yDpi) = (1920, 1080, 96, 96);
        return 0;
    }

    public static int SetWindowText(string text)
    {
        // The title also goes to standard output as a line of its own, which DxLib does not do:
        // there it only sets the window's caption.
        Console.WriteLine(text);
        return Set(text);
    }

    public static int GetPcInfo(StringBuilder osString, StringBuilder directXString, StringBuilder cpuString, out int cpuSpeed,
        out double freeMemorySize, out double totalMemorySize, StringBuilder videoDriverFileName, StringBuilder videoDriverString,
        out double freeVideoMemorySize, out double totalVideoMemorySize)
    {
        // videoDriverFileName is left untouched, and cpuSpeed and all four memory sizes come back
        // 0, where DxLib fills each of them from the machine.
        osString?.Append(Environment.OSVersion.VersionString);
        directXString?.Append("none (DxLib stand-in)");
        cpuString?.Append($"{Environment.ProcessorCount} logical processors");
        videoDriverString?.Append("none (DxLib stand-in)");
        (cpuSpeed, freeMemorySize, totalMemorySize, freeVideoMemorySize, totalVideoMemorySize) = (0, 0, 0, 0, 0);
        return 0;
    }

    private sealed class Input(TextReader source)
    {
        public readonly TextReader Source = source;
        public readonly ConcurrentQueue<string> Lines = new();
        public volatile bool Ended;

        public void Run()
        {
            string? line;
            while ((line = Source.ReadLine()) != null) Lines.Enqueue(line);
            Ended = true;
        }
    }

    private static Input? Reader;
    private static bool IsInit, Active, Closed, Maximize;
    private static readonly byte[] Keys = new byte[256];
    private static int MouseX, MouseY, MouseButtons;
    private static readonly List<string> DragFiles = [];

    // Reads the Console.In of this moment on a background thread. A reader still running on the same
    // Console.In from before DxLib_End is kept (a second one would race it for lines), less what it queued.
    public static int DxLib_Init()
    {
        if (IsInit) return 0;
        if (Reader?.Source == Console.In && !Reader.Ended)
            while (Reader.Lines.TryDequeue(out _)) { }
        else
        {
            Reader = new Input(Console.In);
            new Thread(Reader.Run) { IsBackground = true }.Start();
        }
        (IsInit, Active, Closed, Maximize, MouseButtons, NextFlip) = (true, true, false, false, 0, 0);
        Array.Clear(Keys, 0, Keys.Length);
        DragFiles.Clear();
        return 0;
    }

    public static int DxLib_End()
    {
        // Graphs, Sounds and every setting kept by Set outlive this call and the next DxLib_Init,
        // so old handles still work here, whereas DxLib_End in DxLib frees all graphics and
        // sounds.
        IsInit = false;
        return 0;
    }

    public static int DxLib_IsInit() => IsInit ? TRUE : FALSE;

    // One frame: applies at most one queued input line, for this frame only; -1 after `quit` or the input's end.
    public static int ProcessMessage()
    {
        if (!IsInit || Closed) return -1;
        Array.Clear(Keys, 0, Keys.Length);
        MouseButtons = 0;
        if (!Reader!.Lines.TryDequeue(out var line))
        {
            Closed = Reader.Ended && Reader.Lines.IsEmpty;
            return Closed ? -1 : 0;
        }
        var words = line.Split((char[])null!, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()?.ToLowerInvariant())
        {
            case null: break;
            case "click" when words.Length == 3 && int.TryParse(words[1], out var x) && int.TryParse(words[2], out var y):
                (MouseX, MouseY, MouseButtons) = (x, y, MOUSE_INPUT_LEFT);
                break;
            case "drop":
                if (Get(nameof(SetDragFileValidFlag), FALSE) == TRUE) DragFiles.Add(line.Trim().Substring(4).Trim());
                break;
            case "blur": Active = false; break;
            case "focus": Active = true; break;
            case "maximize": Maximize = true; break;
            case "quit": Closed = true; return -1;
            default:
                foreach (var name in words)
                {
                    if (typeof(DX).GetField("KEY_INPUT_" + name.ToUpperInvariant())?.GetValue(null) is int key) Keys[key] = 1;
                    else Console.Error.WriteLine("DX stand-in: unknown key " + name);
                }
                break;
        }
        return 0;
    }

    public static int GetHitKeyStateAll(byte[] keyStateBuf)
    {
        Keys.CopyTo(keyStateBuf, 0);
        return 0;
    }

    public static int GetMouseInput() => MouseButtons;

    public static int GetMousePoint(out int x, out int y)
    {
        (x, y) = (MouseX, MouseY);
        return 0;
    }

    public static int GetWindowActiveFlag() => Active ? TRUE : FALSE;

    public static int CheckWindowMaximizeButtonInput(int resetFlag)
    {
        var pushed = Maximize;
        Maximize &= resetFlag != TRUE;
        return pushed ? TRUE : FALSE;
    }

    public static int GetDragFileNum() => DragFiles.Count;

    // Takes the oldest dropped file off the list.
    public static int GetDragFilePath(StringBuilder filePathBuffer)
    {
        if (DragFiles.Count == 0) return -1;
        filePathBuffer.Append(DragFiles[0]);
        DragFiles.RemoveAt(0);
        return 0;
    }

    public static int DragFileInfoClear()
    {
        DragFiles.Clear();
        return 0;
    }

    private static long NextFlip;

    // Paces frames to 60 a second; after a late frame the pace starts again from then.
    public static int ScreenFlip()
    {
        // Frames are paced even after SetWaitVSyncFlag(FALSE), which in DxLib lets ScreenFlip
        // return without waiting; here a flip 5 ms after the last one sleeps (16666 - 5000 + 999)
        // / 1000 = 12 ms.
        var now = GetNowHiPerformanceCount();
        if (now < NextFlip) Thread.Sleep((int)((NextFlip - now + 999) / 1000));
        NextFlip = Math.Max(NextFlip, now) + 1000000 / 60;
        return 0;
    }
}
