/*
 * Each player has one burst: AddNoteHit stores the judgement and restarts that player's counter,
 * so a new hit replaces a burst still running. Update ticks the counters, and Draw picks the
 * texture by the stored judgement and grows and fades it with the counter.
 */
using Amaoto;
using Koioto.Support;
using Koioto.Support.FileReader;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// A burst on the judge point for each note hit well, NoteHit\Perfect.png or NoteHit\Good.png,
    /// growing and fading out.
    /// </summary>
    public class NoteHit : Amaoto.Scene
    {
        private Texture[] Hits = null!;
        private Counter[] Counters = null!;
        private Judge[] Judges = null!;

        public override void Enable()
        {
            // Files are named after the Judge values, and index 0 is Perfect, 1 is Good.
            Hits = [.. new[] { Judge.Perfect, Judge.Good }.Select(j => new Texture(Path.Combine(Bridge.ThemeDir, "Player", "NoteHit", $"{j}.png")))];
            Counters = [.. Enumerable.Range(0, Koioto.Settings.Player).Select(_ => new Counter(0, Koioto.Theme.Player_Notes.EffectTime))];
            // The player count is read in Enable, so AddNoteHit needs a player index below it.
            Judges = new Judge[Koioto.Settings.Player];
            base.Enable();
        }

        public override void Disable()
        {
            Array.ForEach(Hits, t => t.Dispose());
            base.Disable();
        }

        public void AddNoteHit(int player, Judge judge)
        {
            Judges[player] = judge;
            Counters[player].Reset();
            Counters[player].Start();
        }

        public override void Update()
        {
            Array.ForEach(Counters, c => c.Tick());
            base.Update();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                if (Counters[i].State != TimerState.Running)
                    continue;
                double t = (double)Counters[i].Value / Counters[i].End;
                var point = Koioto.Theme.Player_Notes.JudgePoint.GetPlayer(i);
                // Any judgement other than Perfect shows the Good burst.
                Texture hit = Hits[Judges[i] == Judge.Perfect ? 0 : 1];
                Support.Util.SetThemeToTexture(hit, point);
                // These multiply the judge point's theme values set just above: at t = 0.5 the
                // burst is 1.25 times its size and half faded.
                hit.ScaleX *= 1 + t / 2;
                hit.ScaleY *= 1 + t / 2;
                hit.Opacity *= 1 - t;
                hit.Draw(point.X, point.Y);
            }
            base.Draw();
        }
    }
}
