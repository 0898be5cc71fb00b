/*
 * Default layout for one song-list entry that a loaded theme can replace through the public
 * setters: fonts and positions for the title and subtitle, and a back button's font, origin and
 * size. Nothing here draws or checks the values. They only agree with each other, as the back
 * button ending exactly at ItemWidth shows.
 */
namespace Koioto.Theme.SongSelect;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

/// <summary>
/// Defaults for a single entry in the song list.
/// </summary>
public class SongItem
{
    /// <summary>
    /// Same 32-point, edgeless white-on-black setup as the content fonts in the song-select
    /// dialogs.
    /// </summary>
    public StringTexture BackFont { get; set; } = new StringTexture()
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

    /// <summary>
    /// With the 200 by 120 size below, the button reaches x 960, which equals ItemWidth.
    /// </summary>
    public Support.Theme.Point BackButton { get; set; } = new Support.Theme.Point()
    {
        X = 760,
        Y = 160,
    };

    public Size BackButtonSize { get; set; } = new Size()
    {
        Width = 200,
        Height = 120,
    };

    /// <summary>
    /// A theme that narrows ItemWidth should move BackButton as well, or the button will reach past
    /// the entry's right edge.
    /// </summary>
    public int ItemWidth { get; set; } = 960;

    public int ItemHeight { get; set; } = 200;
    
    /// <summary>
    /// The title edge is 10 and the subtitle edge is 8; in the other screens both are 0.
    /// </summary>
    public StringTexture TitleFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 42,
            EdgeSize = 10,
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
    
    public StringTexture SubTitleFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 32,
            EdgeSize = 8,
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

    public NormalTexture Title { get; set; } = new NormalTexture()
    {
        X = 20,
        Y = 20,
    };

    /// <summary>
    /// The subtitle is indented 20 pixels past the title and starts 60 lower.
    /// </summary>
    public NormalTexture SubTitle { get; set; } = new NormalTexture()
    {
        X = 40,
        Y = 80,
    };
}
