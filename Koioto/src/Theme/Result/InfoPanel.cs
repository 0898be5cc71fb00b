/*
 * Default layout and fonts for the result screen's info panel: the panel rectangle, the title and
 * subtitle positions, and their text styles. These values match the first members of the song
 * select InfoPanel.
 */
namespace Koioto.Theme.Result;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class InfoPanel
{
    /// <summary>
    /// No ReferencePoint is set, so the texture type's default anchor applies to (40,140).
    /// </summary>
    public NormalTexture Panel { get; set; } = new NormalTexture()
    {
        X = 40,
        Y = 140,
    };

    /// <summary>
    /// A square 720 by 720 panel.
    /// </summary>
    public Size PanelSize { get; set; } = new Size()
    {
        Width = 720,
        Height = 720,
    };

    /// <summary>
    /// The offsets (10,8) here and (14,80) below are small beside the panel's (40,140) and fall
    /// well inside the 720 panel size.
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
    /// White 56-point text on black with edge size 0. The colours set red, green and blue but not
    /// alpha.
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
    /// Smaller than the title font (38 against 56); the colours and edge are the same.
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
}
