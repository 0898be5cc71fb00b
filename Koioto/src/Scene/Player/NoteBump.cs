/*
 * Each player has one bump and one counter. A new hit restarts the counter and replaces the note
 * type, so only the latest hit swells. The note sheet is drawn through Notes.DrawCell, with the
 * note type as the cell index.
 */
using Amaoto;
using Koioto.Support.FileReader;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// The note just hit well swells and fades out on the judge point.
    /// </summary>
    internal class NoteBump : Amaoto.Scene
    {
        private Texture Note = null!;
        private Counter[] Counters = null!;
        /// <summary>
        /// This holds each player's last note hit well, read by Draw while the counter runs.
        /// </summary>
        private Support.FileReader.Notes[] Types = null!;

        public override void Enable()
        {
            Note = new Texture(Path.Combine(Support.Bridge.ThemeDir, "Player", "Notes.png"));
            Counters = [.. Enumerable.Range(0, Koioto.Settings.Player).Select(_ => new Counter(0, Koioto.Theme.Player_Notes.EffectTime))];
            Types = new Support.FileReader.Notes[Koioto.Settings.Player];
            base.Enable();
        }

        public override void Disable()
        {
            Note.Dispose();
            base.Disable();
        }

        public void AddNoteBump(int player, Chip chip)
        {
            Types[player] = chip.NoteType;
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
            var theme = Koioto.Theme.Player_Notes;
            for (int i = 0; i < Counters.Length; i++)
            {
                if (Counters[i].State != TimerState.Running)
                    continue;
                // t runs from 0 to 1 across EffectTime.
                double t = (double)Counters[i].Value / Counters[i].End;
                var point = theme.JudgePoint.GetPlayer(i);
                // The opacity is 1 - t and both scales are 1 + t/2: at t = 0.5 the note is half
                // faded and 1.25 times its size.
                Notes.DrawCell(Note, theme.Note, (int)Types[i], point.X, point.Y, 1 - t, 1 + t / 2, 1 + t / 2);
            }
            base.Draw();
        }
    }
}
