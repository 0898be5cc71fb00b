/*
 * Loading screen shown while song selection's processing task runs. Enable renders a loading
 * message and three version lines once with the system font. Draw stacks them down the left edge
 * until the task completes. Once it completes, Update switches to song select and turns file
 * drag-and-drop back on.
 */
using System.Drawing;
using Amaoto;

namespace Koioto.Scene.SongLoading
{
  public class SongLoading : Amaoto.Scene
  {
    private FontRender? FontRender;
    private Amaoto.Texture? LoadingText;
    private Amaoto.Texture? KoiotoVer;
    private Amaoto.Texture? DxLibVer;
    private Amaoto.Texture? AmaotoVer;

    private Amaoto.Texture?[]? Textures;

    public override void Enable()
    {
      FontRender = new FontRender(Koioto.SystemFont, 24, 0, FontStyle.Regular);
      FontRender.ForeColor = Color.White;
      LoadingText = FontRender.GetTexture("曲を読み込み中……。");
      KoiotoVer = FontRender.GetTexture($"Koioto Ver.{Version.Koioto}");
      DxLibVer = FontRender.GetTexture($"DxLib Ver.{Version.DxLib}");
      AmaotoVer = FontRender.GetTexture($"Amaoto Ver.{Version.Amaoto}");

      Textures = [ LoadingText, KoiotoVer, DxLibVer, AmaotoVer ];

      base.Enable();
    }

    public override void Disable()
    {
      FontRender = null;
      LoadingText?.Dispose();
      KoiotoVer?.Dispose();
      DxLibVer?.Dispose();
      AmaotoVer?.Dispose();
      Textures = null;

      base.Disable();
    }

    public override void Update()
    {
      if (Koioto.InSelectSong.ProcessTask.IsCompleted)
      {
        Koioto.SceneChange(Koioto.SongLoading, Koioto.SongSelect);
        // DxLib's flag 1 enables accepting dropped files, now that song selection is ready.
        DxLibDLL.DX.SetDragFileValidFlag(1);
      }

      base.Update();
    }

    public override void Draw()
    {
      if (!Koioto.InSelectSong.ProcessTask.IsCompleted)
      {
        int y = 0;

        // y advances by each texture's height, so heights of 30 each put the rows at 0, 30, 60 and
        // 90.
        for (int i = 0; i < Textures!.Length; i++)
        {
          Textures[i]!.Draw(0, y);
          y += Textures[i]!.TextureSize.Height;
        }
      }

      base.Draw();
    }
  }
}
