/*
 * Default size and position of the album art on the result screen.
 */
namespace Koioto.Theme.Result;

using global::Koioto.Support.Theme;
using Amaoto;
using System.Drawing;
using System.Runtime.Versioning;

public class AlbumArt
{
    public Size AlbumArtSize { get; set; } = new Size()
    {
        Width = 500,
        Height = 500,
    };

    /// <summary>
    /// Anchored at the top centre, so art drawn at 500 wide spans X 160 to 660 and starts at Y 300.
    /// </summary>
    public NormalTexture AlbumArtTexture { get; set; } = new NormalTexture()
    {
        X = 410,
        Y = 300,
        ReferencePoint = ReferencePoint.TopCenter,
    };
}
