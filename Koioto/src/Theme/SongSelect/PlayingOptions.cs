/*
 * Default layout for the playing options dialog: background colour, tab strip geometry, tab item
 * height and padding, and title and content fonts.
 */
namespace Koioto.Theme.SongSelect;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class PlayingOptions
{
    /// <summary>
    /// An opaque dark grey. This is the only colour in the file that sets Alpha, to 255.
    /// </summary>
    public Support.Theme.Color DialogBackgroundColor { get; set; } = new Support.Theme.Color()
    {
        Red = 18,
        Green = 18,
        Blue = 18,
        Alpha = 255,
    };
    
    public Size TabButtonSize { get; set; } = new Size()
    {
        Width = 320,
        Height = 80,
    };

    /// <summary>
    /// The tab strip starts at Y 80, the same as the tab button height.
    /// </summary>
    public Support.Theme.Point Tab { get; set; } = new Support.Theme.Point()
    {
        X = 0,
        Y = 80,
    };
    
    /// <summary>
    /// A public field, unlike its neighbours, which are properties. At 100 it is 20 taller than a
    /// tab button.
    /// </summary>
    public int TabItemHeight = 100;

    public int TabPadding { get; set; } = 12;

    /// <summary>
    /// A plain font setting with no colours, unlike the StringTexture members below.
    /// </summary>
    public Support.Theme.Font TabFont { get; set; } = new Support.Theme.Font()
    {
        FontSize = 32,
        EdgeSize = 0,
    };

    /// <summary>
    /// The 64-point title is twice the 32 of the tab and content fonts.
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
    /// The same 32-point size as TabFont, in white on black.
    /// </summary>
    public StringTexture ContentFont { get; set; } = new StringTexture()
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
