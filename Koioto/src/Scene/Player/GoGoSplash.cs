/*
 * Watches whether any player is in go-go time and restarts one shared counter on the frame it
 * turns on. While that counter runs, Draw stretches the splash upward from its bottom-centre
 * anchor and fades it out at every theme point.
 */
using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// When go-go time begins for a player, splashes rise from the theme's points and fade out.
    /// </summary>
    public class GoGoSplash : Amaoto.Scene
    {
        private Texture Splash = null!;
        private Counter Counter = null!;
        private bool GoGo;

        public override void Enable()
        {
            Splash = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "GoGoSplash.png")) { ReferencePoint = ReferencePoint.BottomCenter };
            Counter = new Counter(0, Koioto.Theme.Player_GoGoSplash.AnimationTime);
            base.Enable();
        }

        public override void Disable()
        {
            Splash.Dispose();
            base.Disable();
        }

        public override void Update()
        {
            bool gogo = Koioto.Player.IsGoGoTime.Any(g => g);
            // Rising edge only: staying in go-go time, or a second player entering while another
            // is already in it, does not restart the splash.
            if (gogo && !GoGo)
            {
                Counter.Reset();
                Counter.Start();
            }
            GoGo = gogo;
            Counter.Tick();
            base.Update();
        }

        public override void Draw()
        {
            if (Counter.State == TimerState.Running)
            {
                // t runs from 0 to 1; halfway through, the splash is at half height and half
                // opacity.
                double t = (double)Counter.Value / Counter.End;
                Splash.ScaleY = t;
                Splash.Opacity = 1 - t;
                foreach (var point in Koioto.Theme.Player_GoGoSplash.Points)
                    Splash.Draw(point.X, point.Y);
            }
            base.Draw();
        }
    }
}
