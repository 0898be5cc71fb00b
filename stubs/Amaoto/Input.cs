// Replaces the engine library Amaoto: the per-frame loop and the key and mouse state read from DxLib.
using DxLibDLL;

namespace Amaoto;

public static class Amaoto
{
    public static void Init()
    {
        Key.Update(true);
        Mouse.Update(true);
    }

    /// <summary>
    /// Once per frame, after DX.ProcessMessage: takes this frame's key and mouse state.
    /// </summary>
    public static void Loop()
    {
        Key.Update(false);
        Mouse.Update(false);
    }
}

public static class Key
{
    private static byte[] Now = new byte[256], Before = new byte[256];

    internal static void Update(bool clear)
    {
        (Before, Now) = (Now, Before);
        if (!clear) DX.GetHitKeyStateAll(Now);
        else
        {
            Array.Clear(Before, 0, Before.Length);
            Array.Clear(Now, 0, Now.Length);
        }
    }

    public static bool IsPushed(int key) => Now[key] != 0 && Before[key] == 0;

    public static bool IsPushing(int key) => Now[key] != 0;

    /// <summary>
    /// The key's DxLib name without the KEY_INPUT_ prefix, e.g. "F11"; the number when it has none.
    /// </summary>
    public static string GetKeyCodeString(int key) =>
        typeof(DX).GetFields().FirstOrDefault(f => f.Name.StartsWith("KEY_INPUT_") && (int)f.GetValue(null) == key)?.Name.Substring(10)
        ?? key.ToString();
}

public static class KeyList
{
    public const int CTRL = DX.KEY_INPUT_LCONTROL, RightCtrl = DX.KEY_INPUT_RCONTROL;
    public const int SHIFT = DX.KEY_INPUT_LSHIFT, RightShift = DX.KEY_INPUT_RSHIFT;
}

public enum MouseButton { Left }

public static class Mouse
{
    private static int Now, Before;

    public static int X { get; private set; }
    public static int Y { get; private set; }

    internal static void Update(bool clear)
    {
        Before = clear ? 0 : Now;
        Now = clear ? 0 : DX.GetMouseInput();
        DX.GetMousePoint(out var x, out var y);
        (X, Y) = (x, y);
    }

    public static bool IsPushed(MouseButton button) => (Now & DX.MOUSE_INPUT_LEFT) != 0 && (Before & DX.MOUSE_INPUT_LEFT) == 0;
}
