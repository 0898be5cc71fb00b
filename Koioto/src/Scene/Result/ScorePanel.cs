/*
 * Builds the result detail tab from the player's play logs, the score panel theme and the common
 * card asset. Each frame the tab is pinned to the theme position and updated, given whether any
 * dialog is showing. Draw renders the tab into its screen and then draws that texture at the same
 * position.
 */
using Amaoto;
using Koioto.Logic.Result;
using Koioto.Support;

using SupportUtil = Koioto.Support.Util;

namespace Koioto.Scene.Result
{
  internal class ScorePanel : Amaoto.Scene
  {
    private Amaoto.GUI.DrawPart Tab;

    public override void Enable()
    {
      var theme = Koioto.Theme.Result_ScorePanel;
      Tab = ResultDetails.GenerateDetails(theme, Bridge.CommonAssets.Card, Koioto.Player.PlayLogs);

      base.Enable();
    }

    public override void Disable()
    {
      Tab = null;

      base.Disable();
    }

    public override void Update()
    {
      // The position is read from the theme every frame rather than cached in Enable.
      Tab.X = Koioto.Theme.Result_ScorePanel.Tab.X;
      Tab.Y = Koioto.Theme.Result_ScorePanel.Tab.Y;

      Tab.Update(!Koioto.DialogManager.DialogShowing);

      base.Update();
    }

    public override void Draw()
    {
      Tab.Draw();
      Tab.Screen.GetTexture().Draw(Koioto.Theme.Result_ScorePanel.Tab.X, Koioto.Theme.Result_ScorePanel.Tab.Y);

      base.Draw();
    }
  }
}
