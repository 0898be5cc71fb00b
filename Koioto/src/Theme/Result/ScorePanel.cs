/*
 * Default layout for the result screen's score panel: the panel and tab sizes, text styles, card
 * sizes and gaps, and an entry animation. The fonts step down from 86 for the main score content
 * to 32 for titles and secondary content and 24 for details.
 */
namespace Koioto.Theme.Result;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class ScorePanel
{
    /// <summary>
    /// The width, 1000, equals LargeCardSize.
    /// </summary>
    public Size PanelSize { get; set; } = new Size()
    {
        Width = 1000,
        Height = 940,
    };

    public Size TabButtonSize { get; set; } = new Size()
    {
        Width = 320,
        Height = 80,
    };

    /// <summary>
    /// The tab strip's position; each button in it is TabButtonSize.
    /// </summary>
    public Support.Theme.Point Tab { get; set; } = new Support.Theme.Point()
    {
        X = 820,
        Y = 160,
    };

    public Support.Theme.Font TabFont { get; set; } = new Support.Theme.Font()
    {
        FontSize = 32,
        EdgeSize = 0,
    };

    /// <summary>
    /// White text. The ScoreContentSub and ScoreDetail styles below use grey 204 instead.
    /// </summary>
    public StringTexture ScoreTitle { get; set; } = new StringTexture()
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
    /// The largest font in the panel, at 86.
    /// </summary>
    public StringTexture ScoreContent { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 86,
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
    /// The same size as ScoreTitle but grey (204,204,204).
    /// </summary>
    public StringTexture ScoreContentSub { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 32,
            EdgeSize = 0,
        },
        ForeColor = new Support.Theme.Color()
        {
            Red = 204,
            Green = 204,
            Blue = 204,
        },
        BackColor = new Support.Theme.Color()
        {
            Red = 0,
            Green = 0,
            Blue = 0,
        }
    };

    /// <summary>
    /// The smallest text, 24-point grey.
    /// </summary>
    public StringTexture ScoreDetail { get; set; } = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 24,
            EdgeSize = 0,
        },
        ForeColor = new Support.Theme.Color()
        {
            Red = 204,
            Green = 204,
            Blue = 204,
        },
        BackColor = new Support.Theme.Color()
        {
            Red = 0,
            Green = 0,
            Blue = 0,
        }
    };

    /// <summary>
    /// The three card widths fit the panel width with CardSpaceX gaps. One large card is 1000; two
    /// medium cards plus one gap total 2×490+10=990; three small cards plus two gaps total
    /// 3×323+20=989.
    /// </summary>
    public int LargeCardSize { get; set; } = 1000;
    public int MediumCardSize { get; set; } = 490;
    public int SmallCardSize { get; set; } = 323;
    public int CardHeight { get; set; } = 240;
    /// <summary>
    /// The entry animation's duration, used with InDiffY and the AnimationType below.
    /// </summary>
    public int InDuration { get; set; } = 500000;
    public int InDiffY { get; set; } = 50;
    public int CardSpaceX { get; set; } = 10;
    public int CardSpaceY { get; set; } = 20;
    /// <summary>
    /// CardPadding and the CardSpace gaps are all 10 or 20.
    /// </summary>
    public int CardPadding { get; set; } = 10;
    public int CourseIconSize { get; set; } = 64;

    /// <summary>
    /// A 38-point white font, the same size as the info panel subtitle.
    /// </summary>
    public Support.Theme.StringTexture DifficultyFont { get; set; } = new Support.Theme.StringTexture()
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
    /// Has no initializer, so by C# rules it starts at 0, while InDiffY starts at 50.
    /// </summary>
    public int InDiffX { get; set; }

    public Support.Theme.AnimationType AnimationType { get; set; } = AnimationType.CircularEasingOut;
}
