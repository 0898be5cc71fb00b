using Amaoto;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Raises Escaped when the cancel key is pressed, unless a dialog is showing.
    /// </summary>
    internal class Escape : Amaoto.Scene
    {
        public event EventHandler? Escaped;

        public override void Update()
        {
            if (Key.IsPushed(Koioto.Settings.KeyInput.Cancel) && !Koioto.DialogManager.DialogShowing)
                Escaped?.Invoke(this, EventArgs.Empty);
            base.Update();
        }
    }
}
