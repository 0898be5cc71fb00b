/*
 * Per player, each of the drum's four sides has its own counter, held in Flashes[player, side].
 * AddFlash restarts the counter of the side a key stands for, Update ticks every counter, and Draw
 * draws the drum with each running side over it, fading.
 */
using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Each player's small drum, whose side flashes for the drum key hit.
    /// </summary>
    public class MiniTaiko : Amaoto.Scene
    {
        private Texture Taiko = null!;
        private Texture[] Parts = null!;
        private Counter[,] Flashes = null!;

        public override void Enable()
        {
            string folder = Path.Combine(Bridge.ThemeDir, "Player", "MiniTaiko");
            Taiko = new Texture(Path.Combine(folder, "Taiko.png"));
            // This order is also the order of the key array in AddFlash, so one index picks both
            // the texture and the key.
            Parts = [.. new[] { "LeftDon", "RightDon", "LeftKa", "RightKa" }.Select(p => new Texture(Path.Combine(folder, p + ".png")))];
            // The player count is read only here, so a later change in the settings takes effect
            // at the next Enable.
            Flashes = new Counter[Koioto.Settings.Player, Parts.Length];
            for (int i = 0; i < Flashes.GetLength(0); i++)
                for (int j = 0; j < Parts.Length; j++)
                    Flashes[i, j] = new Counter(0, Koioto.Theme.Player_Notes.EffectTime);
            base.Enable();
        }

        public override void Disable()
        {
            Taiko.Dispose();
            Array.ForEach(Parts, t => t.Dispose());
            base.Disable();
        }

        /// <summary>
        /// Flashes the side of the player's drum that key (one of the player's PlayingKeys) stands for.
        /// </summary>
        public void AddFlash(int player, int key)
        {
            var keys = Koioto.Settings.PlayingKeys.GetPlayer(player);
            // IndexOf returns the first match, so if two sides share a key only the earlier side
            // flashes. A key that is none of the four gives -1 and is ignored.
            int part = Array.IndexOf(new[] { keys.LeftDon, keys.RightDon, keys.LeftKa, keys.RightKa }, key);
            if (part < 0)
                return;
            Flashes[player, part].Reset();
            Flashes[player, part].Start();
        }

        public override void Update()
        {
            foreach (Counter counter in Flashes)
                counter.Tick();
            base.Update();
        }

        public override void Draw()
        {
            for (int i = 0; i < Flashes.GetLength(0); i++)
            {
                var theme = Koioto.Theme.Player_Notes.MiniTaiko.GetPlayer(i);
                Support.Util.SetThemeToTexture(Taiko, theme);
                Taiko.Draw(theme.X, theme.Y);
                for (int j = 0; j < Parts.Length; j++)
                {
                    if (Flashes[i, j].State != TimerState.Running)
                        continue;
                    // Side textures are drawn at the drum's own theme position and settings.
                    Support.Util.SetThemeToTexture(Parts[j], theme);
                    // The side fades linearly: at Value 50 of End 200 its opacity is ×0.75, and it
                    // reaches 0 at the end.
                    Parts[j].Opacity *= 1 - (double)Flashes[i, j].Value / Flashes[i, j].End;
                    Parts[j].Draw(theme.X, theme.Y);
                }
            }
            base.Draw();
        }
    }
}
