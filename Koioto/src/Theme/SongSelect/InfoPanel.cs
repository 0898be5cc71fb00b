/*
 * Default layout and fonts for the info panel on song select: the panel rectangle, then the title,
 * subtitle, artist and BPM positions, each paired with a text style. The four texts are stacked
 * down the panel at Y 8, 80, 130 and 170.
 */
namespace Koioto.Theme.SongSelect;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class InfoPanel
{
    /// <summary>
    /// No ReferencePoint is set, so the texture type's default anchor applies.
    /// </summary>
    public NormalTexture Panel { get; set; } = new NormalTexture()
    {
        X = 40,
        Y = 140,
    };

    /// <summary>
    /// A 720 by 720 square.
    /// </summary>
    public Size PanelSize { get; set; } = new Size()
    {
        Width = 720,
        Height = 720,
    };

    /// <summary>
    /// The title sits slightly left of and above the other three texts, at X 10 against 14.
    /// </summary>
    public NormalTexture Title { get; set; } = new NormalTexture()
    {
        X = 10,
        Y = 8,
    };

    public NormalTexture SubTitle { get; set; } = new NormalTexture()
    {
        X = 14,
        Y = 80,
    };

    /// <summary>
    /// 50 below the subtitle's Y of 80.
    /// </summary>
    public NormalTexture Artist { get; set; } = new NormalTexture()
    {
        X = 14,
        Y = 130,
    };

    /// <summary>
    /// 40 below Artist, the smallest gap in the stack, matching the 32-point fonts of both.
    /// </summary>
    public NormalTexture BPM { get; set; } = new NormalTexture()
    {
        X = 14,
        Y = 170,
    };

    /// <summary>
    /// Font sizes fall in stack order: 56 for the title, 38 for the subtitle, then 32 for artist
    /// and BPM.
    /// </summary>
    public StringTexture TitleFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 56,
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
    /// White on black with edge size 0, like the title.
    /// </summary>
    public StringTexture SubTitleFont { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 38,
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
    /// Only this style leaves BackColor as a bare new Color(), so its channels take the Color
    /// type's own defaults instead of the explicit 0, 0, 0 set in the others.
    /// </summary>
    public StringTexture ArtistFont { get; set; } = new StringTexture()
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
    };
    
    /// <summary>
    /// The same size and colours as the other 32-point styles.
    /// </summary>
    public StringTexture BPMFont { get; set; } = new StringTexture()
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
