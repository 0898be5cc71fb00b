/*
 * Song intro shown during the transition into play. On the scene changer's BeginSceneChangeStart,
 * it builds the title and subtitle textures, four animation sequencers, a screen-sized buffer and
 * an asynchronous album art load. The first Update after that starts the slide and fade of the
 * text. The album art zoom starts when loading completes or fails. Draw composes all three into
 * the buffer, and IsDirecting reports whether the intro is still running.
 */
using Amaoto;
using Amaoto.Animation;
using Koioto.Logic;
using Koioto.Support;
using Koioto.Theme;

namespace Koioto.Scene.SongPrepare
{
  public class SongPrepare : Amaoto.Scene, ISceneNoticeable
  {
    private Amaoto.Texture? Title;
    private Amaoto.Texture? SubTitle;
    private AsyncTexture? AlbumArt;
    private Amaoto.Texture? Fallback;

    private FontRender? TitleFont;
    private FontRender? SubTitleFont;

    private VirtualScreen? VirtualScreen;

    private Sequencer? PosY;
    private Sequencer? Opacity;
    private Sequencer? AlbumArtScale;
    private Sequencer? AlbumArtOpacity;

    private bool CanShow;

    private bool AlbumArtLoaded;

    public override void Enable()
    {
      Theme.SongPrepare.SongInfo theme = Koioto.Theme.SongPrepare_SongInfo;
      TitleFont = Util.GetFontRenderFromTheme(theme.TitleFont);
      SubTitleFont = Util.GetFontRenderFromTheme(theme.SubTitleFont);

      // Subscribed here and removed in Disable, so the textures are rebuilt for whichever song is
      // current at each transition.
      Koioto.SceneChanger.BeginSceneChangeStart += SceneChanger_BeginSceneChangeStart;

      base.Enable();
    }

    private void SceneChanger_BeginSceneChangeStart(object? sender, EventArgs e)
    {
      SongSelectMetadata metadata = Koioto.NowSong.Info;

      Title = TitleFont!.GetTexture(metadata.Title ?? "");
      SubTitle = SubTitleFont!.GetTexture(metadata.SubTitle ?? "");

      PosY = new();
      // Each sequencer eases over 500000 and then holds its end value for 2000000 in the same
      // units. PosY starts 200 above its place and overshoots back to 0.
      PosY.AddAnimator(new EaseOutBack(-200, 0, 500000)).AddAnimator(new Blank(0, 2000000));

      VirtualScreen = new(Koioto.Theme.General.Width, Koioto.Theme.General.Height);

      Opacity = new();
      Opacity.AddAnimator(new EaseOut(0, 1, 500000)).AddAnimator(new Blank(1, 2000000));

      AlbumArtScale = new Sequencer();
      // Scale runs in percent from 200 to 100; Draw multiplies by 0.01, so the art shrinks from
      // 2.0x to 1.0x.
      AlbumArtScale.AddAnimator(new EaseOutBack(200, 100, 500000)).AddAnimator(new Blank(100, 2000000));
      AlbumArtOpacity = new Sequencer();
      AlbumArtOpacity.AddAnimator(new EaseOut(0, 1, 500000)).AddAnimator(new Blank(1, 2000000));

      AlbumArt = new(metadata.AlbumartPath, Koioto.Theme.SongPrepare_SongInfo.AbumArtSize, Koioto.Theme.SongPrepare_SongInfo.AbumArtSize, null, Fallback = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "AlbumArt.png")), Koioto.Theme.General.AlbumArtBackgroundColor);
      // Failure starts the same zoom as success, so the fallback image animates in just as loaded
      // art would.
      AlbumArt.Completed += AlbumArt_Loaded;
      AlbumArt.Failed += AlbumArt_Loaded;

      // Cleared so the next Update starts PosY and Opacity from the beginning.
      CanShow = false;
    }

    private void AlbumArt_Loaded(object? sender, EventArgs e)
    {
      AlbumArtScale!.Start();
      AlbumArtOpacity!.Start();
    }

    public override void Disable()
    {
      Koioto.SceneChanger.BeginSceneChangeStart -= SceneChanger_BeginSceneChangeStart;

      Title?.Dispose();
      SubTitle?.Dispose();
      AlbumArt?.Dispose();
      Fallback?.Dispose();
      VirtualScreen?.Dispose();

      base.Disable();
    }

    public override void Update()
    {
      if (!CanShow)
      {
        CanShow = true;
        PosY!.Start();
        Opacity!.Start();
      }

      AlbumArt?.Update();
      PosY?.Update();
      Opacity?.Update();
      AlbumArtScale?.Update();
      AlbumArtOpacity?.Update();

      base.Update();
    }

    public override void Draw()
    {
      if (CanShow && Title != null && SubTitle != null)
      {
        var theme = Koioto.Theme.SongPrepare_SongInfo;

        VirtualScreen!.ClearScreen();

        VirtualScreen.Draw(() =>
        {
          Util.SetThemeToTexture(Title, theme.Title);
          // Applied after the theme so the theme's ScaleX is narrowed further to fit
          // TitleMaxWidth.
          Title.ScaleX *= AmaotoUtil.GetProperScaleX(Title, theme.TitleMaxWidth);
          Title.Opacity *= (float)Opacity!.GetAnimation();

          Title.Draw(theme.Title.X, theme.Title.Y + (int)PosY!.GetAnimation());

          Util.SetThemeToTexture(SubTitle, theme.SubTitle);
          SubTitle.ScaleX *= AmaotoUtil.GetProperScaleX(SubTitle, theme.SubTitleMaxWidth);
          SubTitle.Opacity *= (float)Opacity!.GetAnimation();

          SubTitle.Draw(theme.SubTitle.X, theme.SubTitle.Y + (int)PosY!.GetAnimation());

          Amaoto.Texture abumArt = AlbumArt!.Render()!;
          Util.SetThemeToTexture(abumArt, theme.AlbumArt);
          // ScaleY is multiplied by percent times 0.01, and ScaleX takes the same value; at 200 on
          // a theme scale of 1, both become 2.0.
          abumArt.ScaleX = abumArt.ScaleY *= (float)AlbumArtScale!.GetAnimation() * 0.01f;
          abumArt.Opacity *= (float)AlbumArtOpacity!.GetAnimation();
          abumArt.Draw(theme.AlbumArt.X, theme.AlbumArt.Y);
        });

        VirtualScreen.Texture.Draw();
      }

      base.Draw();
    }

    /// <summary>
    /// True only while neither PosY nor AlbumArtScale has finished; once either one finishes, this
    /// returns false.
    /// </summary>
    public bool IsDirecting() => !PosY!.IsFinished() && !AlbumArtScale!.IsFinished();
  }
}
