/*
 * Draws one entry of the song-select list: a song or folder frame, the album art faded behind it,
 * and the title and subtitle, all clipped to a mask that depends on the entry type. The shared
 * textures, mask and fonts live in static fields that Init loads and Destroy releases. Init has to
 * run before any item is constructed, because the constructor renders its title and subtitle with
 * the static fonts. Each item keeps its own text textures and album art, and Draw redraws
 * everything onto the item's screen on each call.
 */
using Amaoto.GUI;
using System;
using Amaoto;
using Koioto.Support;
using System.IO;
using Koioto.Support.Theme;
using Koioto.Scene;
using System.Drawing;

namespace Koioto.Logic.SongSelect
{
    internal class SongItem : DrawPart, IScrollable
    {
        /// <summary>
        /// Static assets are shared by every item and handled by Init and Destroy, not by
        /// instances.
        /// </summary>
        private static Texture Song;
        private static Texture Folder;
        private static Texture Dimmer;
        private static FontRender TitleFont;
        private static FontRender SubTitleFont;
        private static Texture SongMsk;
        private static Texture FolderMsk;
        private static TextureMask TextureMask;
        private Texture Title;
        private Texture SubTitle;
        /// <summary>
        /// Album art for this item; Draw calls Update and then Render on it each time.
        /// </summary>
        private AsyncTexture AsyncBackground;
        private VirtualScreen VirtualScreen;

        public SongItem(SelectableSong selectableSong) : base(Koioto.Theme.SongSelect_SongItem.ItemWidth, Koioto.Theme.SongSelect_SongItem.ItemHeight)
        {
            this.SelectableSong = selectableSong;
            VirtualScreen = new(Koioto.Theme.SongSelect_SongItem.ItemWidth, Koioto.Theme.SongSelect_SongItem.ItemHeight);
            this.AsyncBackground = new AsyncTexture(selectableSong.Info.AlbumartPath, 1000, 1000, Koioto.CommonAssets.Loading, null, null);

            // Text textures are rendered once here. A missing title shows "Unknown" and a missing
            // subtitle renders an empty string.
            this.Title = TitleFont.GetTexture(this.SelectableSong.Info.Title ?? "Unknown");
            this.SubTitle = SubTitleFont.GetTexture(this.SelectableSong.Info.SubTitle ?? "");
        }

        public override void Draw()
        {
            base.Screen.ClearScreen();
            base.Screen.Draw(() => {

                var theme = Koioto.Theme.SongSelect_SongItem;
               
                (SelectableSong.Type == SelectableType.Folder ? Folder : Song).Draw(0, 0);
                this.AsyncBackground.Update();
                var tex = this.AsyncBackground.Render();
                tex.ReferencePoint = ReferencePoint.Center;
                // The art is centred and scaled by the same factor on both axes, using
                // GetProperScaleX against the screen width, then drawn at 25% opacity.
                tex.ScaleY = tex.ScaleX = AmaotoUtil.GetProperScaleX(tex, base.Screen.Texture.TextureSize.Width, true);
                tex.Opacity = 0.25;
                // Everything inside Masking is clipped by the folder or song mask, so the art,
                // text and children show only within the item's shape.
                TextureMask.CreateMask(() => (SelectableSong.Type == SelectableType.Folder ? FolderMsk : SongMsk).Draw(0, 0)).Masking(() => {
                    tex.Draw(base.Screen.Texture.TextureSize.Width / 2, base.Screen.Texture.TextureSize.Height / 2);

                    Util.SetThemeToTexture(this.Title, theme.Title);
                    // The width passed is the item width less the X offset on both sides; for
                    // example, width 400 with X 20 gives 360.
                    this.Title.ScaleX *= AmaotoUtil.GetProperScaleX(this.Title, theme.ItemWidth - (int)theme.Title.X * 2, false);
                    Title.Draw(theme.Title.X, theme.Title.Y);

                    Util.SetThemeToTexture(this.SubTitle, theme.SubTitle);
                    this.SubTitle.ScaleX *= AmaotoUtil.GetProperScaleX(this.SubTitle, theme.ItemWidth - (int)theme.SubTitle.X * 2, false);
                    SubTitle.Draw(theme.SubTitle.X, theme.SubTitle.Y);

                    // Each child is drawn onto its own screen and then copied at its position,
                    // inside the mask.
                    foreach (var drawPart in base.Child)
                    {
                        drawPart.Draw();
                        drawPart.Screen.Texture.Draw(drawPart.X, drawPart.Y);
                    }
                }, true);
            });

            // The entry for the scene's current song gets a brightness filter of 128 on the
            // finished texture.
            if (Koioto.SongSelect.SongItem.Now == this.SelectableSong)
            {
                Filter.Brightness(base.Screen.GetTexture(), 128);
            }
        }

        /// <summary>
        /// Loads the shared assets from the theme folder; the mask is the same size as an item.
        /// </summary>
        internal static void Init()
        {
            var theme = Koioto.Theme.SongSelect_SongItem;

            Song = new Texture(Path.Combine(Bridge.ThemeDir, @"SongSelect\Song.png"));
            Folder = new Texture(Path.Combine(Bridge.ThemeDir, @"SongSelect\Folder.png"));
            Dimmer = new Texture(Path.Combine(Bridge.ThemeDir, @"GUI\Dimmer.png"));
            SongMsk = new Texture(Path.Combine(Bridge.ThemeDir, @"SongSelect\SongMask.png"));
            FolderMsk = new Texture(Path.Combine(Bridge.ThemeDir, @"SongSelect\FolderMask.png"));
            TextureMask = new TextureMask(Koioto.Theme.SongSelect_SongItem.ItemWidth, Koioto.Theme.SongSelect_SongItem.ItemHeight);

            TitleFont = Util.GetFontRenderFromTheme(theme.TitleFont);
            SubTitleFont = Util.GetFontRenderFromTheme(theme.SubTitleFont);
        }

        /// <summary>
        /// Releases the shared assets; Init has to run again before new items are built.
        /// </summary>
        internal static void Destroy()
        {
            Song?.Dispose();
            Folder?.Dispose();
            Dimmer?.Dispose();
            SongMsk?.Dispose();
            FolderMsk?.Dispose();
            TextureMask?.Dispose();

            TitleFont = null;
            SubTitleFont = null;
        }

        public SelectableSong SelectableSong { get; private set; }
        /// <summary>
        /// IScrollable members; nothing in this class reads them.
        /// </summary>
        public double Position { get; set; }
        public double Size { get; set; }
    }
}
