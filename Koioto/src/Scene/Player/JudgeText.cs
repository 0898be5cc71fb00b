/*
 * Holds each player's last judge and a counter spanning fade-in plus fade-out. AddJudgeText stores
 * the judge and restarts that player's counter, Update ticks every counter, and Draw shows only
 * players whose counter is running. A new judge arriving mid-animation replaces the old one and
 * starts over.
 */
using Amaoto;
using Koioto.Support;
using Koioto.Support.FileReader;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Shows each player's last judge: the text fades in moving from StartPoint to EndPoint, then
    /// fades out there. JudgeText.png has one cell per judge, Perfect to Miss.
    /// </summary>
    public class JudgeText : Amaoto.Scene
    {
        private Texture Text = null!;
        private Counter[] Counters = null!;
        private Judge[] Judges = null!;

        public override void Enable()
        {
            var theme = Koioto.Theme.Player_JudgeText;
            Text = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "JudgeText.png"));
            Counters = [.. Enumerable.Range(0, Koioto.Settings.Player).Select(_ => new Counter(0, theme.FadeInTime + theme.FadeOutTime))];
            Judges = new Judge[Koioto.Settings.Player];
            base.Enable();
        }

        public override void Disable()
        {
            Text.Dispose();
            base.Disable();
        }

        public void AddJudgeText(int player, Judge judge)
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
            var theme = Koioto.Theme.Player_JudgeText;
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                long time = Counters[i].Value;
                if (Counters[i].State != TimerState.Running)
                    continue;
                // t is progress along the path and stays at 1 after fade-in; with FadeIn 100 and
                // FadeOut 200, time 50 gives t 0.5 and opacity 0.5, and time 200 gives t 1 and
                // opacity 0.5.
                double t = Math.Min(1.0, (double)time / theme.FadeInTime);
                double opacity = time < theme.FadeInTime ? t : 1.0 - (double)(time - theme.FadeInTime) / theme.FadeOutTime;
                var (start, end) = (theme.StartPoint.GetPlayer(i), theme.EndPoint.GetPlayer(i));
                // The judge's enum value picks the cell, so the enum order must match the sheet's
                // cells.
                Notes.DrawCell(Text, theme.JudgeTextTexture, (int)Judges[i], start.X + (end.X - start.X) * t, start.Y + (end.Y - start.Y) * t, opacity);
            }
            base.Draw();
        }
    }
}
