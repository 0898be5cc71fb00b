using Amaoto;
using Koioto.Support;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Flashes over each player's lane that fade out in FlashingTime: Don or Ka for a drum hit, Hit
    /// for a note hit well, and GoGo when go-go time begins.
    /// </summary>
    public class LaneFlash : Amaoto.Scene
    {
        private static readonly string[] Names = ["Don", "Ka", "Hit", "GoGo"];
        private Texture[] Textures = null!;
        /// <summary>
        /// [flash][player], flashes in the order of Names.
        /// </summary>
        private Counter[][] Flashes = null!;

        /// <summary>
        /// Per player, the go-go flash; Reset and Start play it.
        /// </summary>
        public Counter[] GoGoStart => Flashes[3];

        public override void Enable()
        {
            Textures = [.. Names.Select(n => new Texture(Path.Combine(Bridge.ThemeDir, "Player", "LaneFlash", n + ".png")))];
            Flashes = [.. Names.Select(_ => Enumerable.Range(0, Koioto.Settings.Player).Select(_ => new Counter(0, Koioto.Theme.Player_LaneFlash.FlashingTime)).ToArray())];
            base.Enable();
        }

        public override void Disable()
        {
            Array.ForEach(Textures, t => t.Dispose());
            base.Disable();
        }

        public void AddFlash(int player, bool isDon) => Restart(Flashes[isDon ? 0 : 1][player]);

        public void AddHitFlash(int player) => Restart(Flashes[2][player]);

        private static void Restart(Counter counter)
        {
            counter.Reset();
            counter.Start();
        }

        public override void Update()
        {
            foreach (var flash in Flashes)
                Array.ForEach(flash, c => c.Tick());
            base.Update();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var theme = Koioto.Theme.Player_LaneFlash.LaneFlashTexture.GetPlayer(i);
                for (int j = 0; j < Flashes.Length; j++)
                {
                    Counter counter = Flashes[j][i];
                    if (counter.State != TimerState.Running)
                        continue;
                    Support.Util.SetThemeToTexture(Textures[j], theme);
                    Textures[j].Opacity *= 1 - (double)counter.Value / counter.End;
                    Textures[j].Draw(theme.X, theme.Y);
                }
            }
            base.Draw();
        }
    }
}
