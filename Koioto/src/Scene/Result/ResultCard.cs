/*
 * Wraps a GUI DrawPart as a card that slides and fades in, timed by the score panel theme. Enable
 * builds the three sequencers, so StartIn, Update and Draw all depend on Enable having run first.
 * Each frame, Update places the GUI at its themed position plus the slide offset and has
 * GUINormalize process it. Draw takes the normalised texture and draws it with the same offset and
 * the faded opacity.
 */
using Amaoto;
using Amaoto.Animation;
using Amaoto.GUI;
using Koioto.Support;
using Koioto.Support.Theme;

using SupportUtil = Koioto.Support.Util;

namespace Koioto.Scene.Result
{
  internal class ResultCard : Amaoto.Scene
  {
    private DrawPart GUI;
    private GUINormalize GUINormalize;
    private global::Koioto.Support.Theme.NormalTexture NormalTexture;

    private Sequencer? InX;
    private Sequencer? InY;
    private Sequencer? InOpacity;

    internal ResultCard(DrawPart gui, global::Koioto.Support.Theme.NormalTexture normalTexture)
    {
      GUI = gui;
      GUINormalize = new(gui);
      NormalTexture = normalTexture;
    }

    public override void Enable()
    {
      var theme = Koioto.Theme.Result_ScorePanel;

      InX = new Sequencer();
      // The X and Y offsets run from InDiffX and InDiffY to 0 and opacity runs from 0 to 1, all
      // over InDuration, so the card starts displaced and invisible and settles at its theme
      // position.
      InX.AddAnimator(SupportUtil.GetAnimator(theme.AnimationType, theme.InDiffX, 0, theme.InDuration));
      InY = new Sequencer();
      InY.AddAnimator(SupportUtil.GetAnimator(theme.AnimationType, theme.InDiffY, 0, theme.InDuration));
      InOpacity = new Sequencer();
      InOpacity.AddAnimator(SupportUtil.GetAnimator(theme.AnimationType, 0, 1, theme.InDuration));

      base.Enable();
    }

    public override void Disable()
    {
      NormalTexture = null;
      GUINormalize = null;
      GUI = null;

      InX = null;
      InY = null;
      InOpacity = null;

      base.Disable();
    }

    public override void Update()
    {
      InX?.Update();
      InY?.Update();
      InOpacity?.Update();

      (int x, int y) = SupportUtil.GetProperGUIPosition(NormalTexture, GUI);
      // The offset is added to the GUI's own coordinates too, so they track where the card is
      // drawn while it slides.
      GUI.X = x + (int)InX!.GetAnimation();
      GUI.Y = y + (int)InY!.GetAnimation();

      GUINormalize.Process(true);

      base.Update();
    }

    public override void Draw()
    {
      var texture = GUINormalize.GetTexture();
      Support.Util.SetThemeToTexture(texture, NormalTexture);
      // Multiplying scales the theme's opacity instead of replacing it; a theme value of 0.8 at
      // animation 0.5 draws at 0.4.
      texture.Opacity *= (float)InOpacity!.GetAnimation();
      texture.Draw(NormalTexture.X + (int)InX!.GetAnimation(), NormalTexture.Y + (int)InY!.GetAnimation());

      base.Draw();
    }

    internal void StartIn()
    {
      // Reset before Start so a repeated call replays the entrance from the beginning.
      InX?.Reset();
      InY?.Reset();
      InOpacity?.Reset();

      InX?.Start();
      InY?.Start();
      InOpacity?.Start();
    }
  }
}
