// Stands in for DxLib: its KEY_INPUT_ key codes (DirectInput scan codes), named on standard input without the prefix.
namespace DxLibDLL;

public static partial class DX
{
    /// <summary>
    /// Only these keys are defined, fewer than DxLib's KEY_INPUT_ list, which also has numpad and
    /// punctuation keys among others; ProcessMessage reports any other name as an unknown key.
    /// </summary>
    public const int KEY_INPUT_ESCAPE = 0x01, KEY_INPUT_BACK = 0x0E, KEY_INPUT_TAB = 0x0F, KEY_INPUT_RETURN = 0x1C, KEY_INPUT_SPACE = 0x39;
    public const int KEY_INPUT_LCONTROL = 0x1D, KEY_INPUT_RCONTROL = 0x9D, KEY_INPUT_LSHIFT = 0x2A, KEY_INPUT_RSHIFT = 0x36;
    public const int KEY_INPUT_UP = 0xC8, KEY_INPUT_DOWN = 0xD0, KEY_INPUT_LEFT = 0xCB, KEY_INPUT_RIGHT = 0xCD;
    public const int KEY_INPUT_F1 = 0x3B, KEY_INPUT_F2 = 0x3C, KEY_INPUT_F3 = 0x3D, KEY_INPUT_F4 = 0x3E, KEY_INPUT_F5 = 0x3F, KEY_INPUT_F6 = 0x40;
    public const int KEY_INPUT_F7 = 0x41, KEY_INPUT_F8 = 0x42, KEY_INPUT_F9 = 0x43, KEY_INPUT_F10 = 0x44, KEY_INPUT_F11 = 0x57, KEY_INPUT_F12 = 0x58;
    public const int KEY_INPUT_A = 0x1E, KEY_INPUT_B = 0x30, KEY_INPUT_C = 0x2E, KEY_INPUT_D = 0x20, KEY_INPUT_E = 0x12, KEY_INPUT_F = 0x21;
    public const int KEY_INPUT_G = 0x22, KEY_INPUT_H = 0x23, KEY_INPUT_I = 0x17, KEY_INPUT_J = 0x24, KEY_INPUT_K = 0x25, KEY_INPUT_L = 0x26;
    public const int KEY_INPUT_M = 0x32, KEY_INPUT_N = 0x31, KEY_INPUT_O = 0x18, KEY_INPUT_P = 0x19, KEY_INPUT_Q = 0x10, KEY_INPUT_R = 0x13;
    public const int KEY_INPUT_S = 0x1F, KEY_INPUT_T = 0x14, KEY_INPUT_U = 0x16, KEY_INPUT_V = 0x2F, KEY_INPUT_W = 0x11, KEY_INPUT_X = 0x2D;
    public const int KEY_INPUT_Y = 0x15, KEY_INPUT_Z = 0x2C, KEY_INPUT_0 = 0x0B, KEY_INPUT_1 = 0x02, KEY_INPUT_2 = 0x03, KEY_INPUT_3 = 0x04;
    public const int KEY_INPUT_4 = 0x05, KEY_INPUT_5 = 0x06, KEY_INPUT_6 = 0x07, KEY_INPUT_7 = 0x08, KEY_INPUT_8 = 0x09, KEY_INPUT_9 = 0x0A;
}
