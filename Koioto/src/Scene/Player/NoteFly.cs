/*
 * Each added note gets its own counter in Flying, so several can be in the air for one player.
 * Update ticks them all and drops the finished ones, and Draw places each one between the player's
 * judge point and NoteFlyEnd.
 */
using Amaoto;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Hit notes fly in an arc from the judge point to NoteFlyEnd, several at once.
    /// </summary>
    internal class NoteFly : Amaoto.Scene
    {
        private Texture Note = null!;
        /// <summary>
        /// Unlike NoteBump, entries are not replaced: each hit adds one.
        /// </summary>
        private readonly List<(int Player, Support.FileReader.Notes Type, Counter Counter)> Flying = [];

        public override void Enable()
        {
            Note = new Texture(Path.Combine(Support.Bridge.ThemeDir, "Player", "Notes.png"));
            base.Enable();
        }

        public override void Disable()
        {
            Note.Dispose();
            base.Disable();
        }

        public void AddNoteFly(int player, Support.FileReader.Notes type)
        {
            var counter = new Counter(0, Koioto.Theme.Player_Notes.NoteFlyTime);
            counter.Start();
            Flying.Add((player, type, counter));
        }

        public override void Update()
        {
            // Ticking and removal happen in one pass, so an entry that finishes this frame is not
            // drawn again.
            Flying.RemoveAll(f =>
            {
                f.Counter.Tick();
                return f.Counter.State == TimerState.Finished;
            });
            base.Update();
        }

        public override void Draw()
        {
            var theme = Koioto.Theme.Player_Notes;
            foreach (var (player, type, counter) in Flying)
            {
                // Both ends are read from the theme on every draw, not fixed when the note is
                // added.
                var (from, to) = (theme.JudgePoint.GetPlayer(player), theme.NoteFlyEnd.GetPlayer(player));
                double t = (double)counter.Value / counter.End;
                // Evenly across, but quickly up: an arc.
                double rise = Math.Sin(t * Math.PI / 2);
                // Across, x moves in step with t; up, y follows the sine. At t = 0.5, x is halfway
                // there but y is about 71% of the way.
                Notes.DrawCell(Note, theme.Note, (int)type, from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * rise);
            }
            base.Draw();
        }
    }
}
