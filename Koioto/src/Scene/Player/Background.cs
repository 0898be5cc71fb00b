/*
 * Draws the play-screen backdrop in layers. A fixed theme image goes first. Next, the current
 * section's song movie or still image is drawn centred into an off-screen buffer, optionally
 * blurred and brightened, and drawn over it. Last comes one lane base per player. Enable loads the
 * textures and picks a background for the player's current section. Update picks again whenever
 * the player's section index differs from the one last seen. SetBackground must run before
 * SetScale, because the scale is computed from whichever texture SetBackground chose.
 */
using System.Drawing;
using Amaoto;
using Koioto.Logic.Player;
using Koioto.Support;

using BackgroundUtil = Koioto.Logic.Player.Background;

namespace Koioto.Scene.Player
{
  public class Background : Amaoto.Scene
  {
    private VirtualScreen? VirtualScreen;

    private Amaoto.Texture? BackgroundImage;
    private Amaoto.Texture? Base;

    /// <summary>
    /// Section index the background was last chosen for; Update compares it with the player's to
    /// notice a section change.
    /// </summary>
    private int SectionIndex;

    /// <summary>
    /// Assigned from the player's Movies or Backgrounds arrays, so Disable only drops the reference
    /// instead of disposing it.
    /// </summary>
    private Amaoto.Texture? SongBackground;

    public override void Enable()
    {
      VirtualScreen = new VirtualScreen(Koioto.Theme.General.Width, Koioto.Theme.General.Height);

      BackgroundImage = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "Player\\Background.png"));
      Base = new Amaoto.Texture(Path.Combine(Bridge.ThemeDir, "Player\\Base.png"));

      SectionIndex = 0;
      SetBackground();
      SetScale();

      base.Enable();
    }

    public override void Disable()
    {
      BackgroundImage?.Dispose();
      Base?.Dispose();
      SongBackground = null;

      VirtualScreen!.Dispose();

      base.Disable();
    }

    public override void Update()
    {
      // セクションを跨いだ際に背景を更新
      if (SectionIndex != Koioto.Player.SectionIndex)
      {
        SectionIndex = Koioto.Player.SectionIndex;
        SetBackground();
        SetScale();
      }

      base.Update();
    }

    public override void Draw()
    {
      BackgroundImage!.Draw();

      VirtualScreen!.ClearScreen();
      if (SongBackground != null && SongBackground.IsEnable)
      {
        // Drawing into the buffer lets the blur and brightness filters act on the song background
        // alone, not on the theme image or the lane bases.
        VirtualScreen.Draw(() =>
        {
          SongBackground.Draw(Koioto.Theme.General.Width / 2, Koioto.Theme.General.Height / 2);
        });

        // A blur level of 0 or less and a brightness of exactly 0 skip their filter, leaving the
        // buffer as drawn.
        if (Koioto.Settings.PlayerBackgroundEffect.BlurLevel > 0)
          Amaoto.Filter.Gauss(VirtualScreen, 32, Koioto.Settings.PlayerBackgroundEffect.BlurLevel);
        if (Koioto.Settings.PlayerBackgroundEffect.Brightness != 0)
          Amaoto.Filter.Brightness(VirtualScreen, Koioto.Settings.PlayerBackgroundEffect.Brightness);

        VirtualScreen.Texture.Draw();

        Base!.Opacity = 0.5;
      }

      global::Koioto.Support.Player<global::Koioto.Support.Theme.NormalTexture> BaseTexture = Koioto.Theme.Player_Lane.Base;
      // Base is one shared texture, so each player's theme is applied to it again just before it
      // is drawn at that player's position.
      for (int i = 0; i < Koioto.Settings.Player; i++)
      {
        var player = BaseTexture.GetPlayer(i);
        global::Koioto.Support.Util.SetThemeToTexture(Base, player);
        Base?.Draw(player.X, player.Y);
      }

      base.Draw();
    }

    /// <summary>
    /// 現在のセクションの背景画像を取得して設定
    /// </summary>
    private void SetBackground()
    {
      // A movie wins over a still image for the section; the Length checks stop an index past
      // either array from throwing. If neither exists, SongBackground keeps its previous value and
      // the earlier section's background stays on screen.
      if (Koioto.Player.Movies.Length > Koioto.Player.SectionIndex && Koioto.Player.Movies[Koioto.Player.SectionIndex] != null)
      {
        SongBackground = Koioto.Player.Movies[Koioto.Player.SectionIndex];
      }
      else if (Koioto.Player.Backgrounds.Length > Koioto.Player.SectionIndex && Koioto.Player.Backgrounds[Koioto.Player.SectionIndex] != null)
      {
        SongBackground = Koioto.Player.Backgrounds[Koioto.Player.SectionIndex];
      }
    }

    /// <summary>
    /// 現在のセクションの背景画像の拡大率を取得して背景画像に設定
    /// </summary>
    private void SetScale()
    {
      if (SongBackground != null && SongBackground.IsEnable)
      {
        Size textureSize = SongBackground.TextureSize;
        // One factor on both axes keeps the aspect ratio, and the centre reference point matches
        // the Draw at screen centre.
        SongBackground.ScaleX = SongBackground.ScaleY = (float)BackgroundUtil.GetScaleFromSize(textureSize.Width, textureSize.Height);
        SongBackground.ReferencePoint = ReferencePoint.Center;
      }
    }
  }
}
