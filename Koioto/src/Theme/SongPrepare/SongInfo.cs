/*
 * Default layout for the screen shown before a song: the title, the subtitle and the album art,
 * all centred on X 960. Title and subtitle each pair a position with a font and a maximum width.
 * These are public fields rather than properties.
 */
namespace Koioto.Theme.SongPrepare;

using global::Koioto.Support.Theme;
using Amaoto;

public class SongInfo
{
    /// <summary>
    /// MiddleCenter at X 960. At the full TitleMaxWidth of 1280, the title spans X 320 to 1600.
    /// </summary>
    public NormalTexture Title = new NormalTexture()
    {
        X = 960,
        Y = 860,
        ReferencePoint = ReferencePoint.MiddleCenter,
    };

    /// <summary>
    /// The largest font in these settings, at 72, white on black.
    /// </summary>
    public StringTexture TitleFont = new StringTexture()
    {
        Font = new Support.Theme.Font()
        {
            FontSize = 72,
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
    /// 1280 wide, the same limit as the subtitle.
    /// </summary>
    public int TitleMaxWidth = 1280;

    /// <summary>
    /// 100 below the title's Y of 860, on the same centre X.
    /// </summary>
    public NormalTexture SubTitle = new NormalTexture()
    {
        X = 960,
        Y = 960,
        ReferencePoint = ReferencePoint.MiddleCenter,
    };

    public StringTexture SubTitleFont = new StringTexture()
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
    /// The name is used as it stands.
    /// </summary>
    public int SubTitleMaxWidth = 1280;

    /// <summary>
    /// An album art image drawn this size and centred at (960,400) spans Y 40 to 760, which leaves
    /// 100 above the title centre at 860.
    /// </summary>
    public int AbumArtSize = 720;

    public NormalTexture AlbumArt = new NormalTexture()
    {
        X = 960,
        Y = 400,
        ReferencePoint = ReferencePoint.MiddleCenter,
    };
}
