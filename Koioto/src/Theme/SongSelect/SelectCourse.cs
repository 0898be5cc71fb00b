/*
 * Default layout for the course selection dialog: its size and background, the course button and
 * icon sizes, button padding, and two fonts. The sizes nest inside one another, from the 1400 by
 * 600 dialog to 240 square buttons and 128 icons.
 */
namespace Koioto.Theme.SongSelect;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class SelectCourse
{
    /// <summary>
    /// The 600 height holds one row of 240 buttons with 360 to spare.
    /// </summary>
    public Size DialogSize { get; set; } = new Size()
    {
        Width = 1400,
        Height = 600,
    };

    /// <summary>
    /// The same opaque dark grey as the playing options dialog.
    /// </summary>
    public Support.Theme.Color DialogBackgroundColor { get; set; } = new Support.Theme.Color()
    {
        Red = 18,
        Green = 18,
        Blue = 18,
        Alpha = 255,
    };

    /// <summary>
    /// If laid out in a row with CourseButtonPadding gaps, five buttons take 5×240+4×20=1280 of the
    /// dialog's 1400 width.
    /// </summary>
    public Size CourseButtonSize { get; set; } = new Size()
    {
        Width = 240,
        Height = 240,
    };

    /// <summary>
    /// A 128 icon leaves 112 of a 240 button for padding and label.
    /// </summary>
    public int IconSize { get; set; } = 128;

    public int CourseButtonPadding { get; set; } = 20;

    /// <summary>
    /// Twice CourseButtonPadding.
    /// </summary>
    public int NaviButtonPadding { get; set; } = 40;

    /// <summary>
    /// The same 64-point style as the playing options title.
    /// </summary>
    public StringTexture TitleFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 64,
            EdgeSize = 0,
        },
        ForeColor = new Support.Theme.Color()
        {
            Red = 255,
            Green = 255,
            Blue = 255,
        },
        BackColor = new Support.Theme.Color()
        {
            Red = 0,
            Green = 0,
            Blue = 0,
        }
    };

    /// <summary>
    /// 32-point white text, the same size as the fonts used for tabs and options.
    /// </summary>
    public StringTexture CourseButtonFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 32,
            EdgeSize = 0,
        },
        ForeColor = new Support.Theme.Color()
        {
            Red = 255,
            Green = 255,
            Blue = 255,
        },
        BackColor = new Support.Theme.Color()
        {
            Red = 0,
            Green = 0,
            Blue = 0,
        }
    };
}
