using Amaoto;
using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    /// <summary>
    /// Draws each player's notes and bar lines moving to the judge point by chip time, BPM and scroll
    /// speed, and acts on the chips the running counter passes: the roll under the judge point,
    /// go-go time, and the start of the section's music and movie.
    /// </summary>
    public class Notes : Amaoto.Scene
    {
        /// <summary>
        /// Per player, the roll or balloon under the judge point, or null.
        /// </summary>
        public Chip?[] RollingChip { get; private set; } = null!;

        /// <summary>
        /// Per player, the first chip drawn while playing; chips that left the lane are skipped.
        /// </summary>
        public int[]? DrawingChip { get; private set; }

        private Texture NoteTexture = null!;
        private Texture SENoteTexture = null!;
        private Texture BarLine = null!;

        public override void Enable()
        {
            NoteTexture = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "Notes.png"));
            SENoteTexture = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "SENotes.png"));
            BarLine = new Texture(Path.Combine(Bridge.ThemeDir, "Player", "BarLine.png"));
            RollingChip = new Chip?[Koioto.Settings.Player];
            DrawingChip = new int[Koioto.Settings.Player];
            Koioto.Player.SectionChanged += Player_SectionChanged;

            base.Enable();
        }

        public override void Disable()
        {
            Koioto.Player.SectionChanged -= Player_SectionChanged;
            NoteTexture.Dispose();
            SENoteTexture.Dispose();
            BarLine.Dispose();

            base.Disable();
        }

        private void Player_SectionChanged(object? sender, int e)
        {
            Array.Clear(RollingChip, 0, RollingChip.Length);
            Array.Clear(DrawingChip, 0, DrawingChip!.Length);
        }

        public override void Update()
        {
            var player = Koioto.Player;
            int section = player.SectionIndex;
            Counter counter = player.Counter[section];
            long now = counter.Value;
            // Chips act only while the section's counter runs, not while stopped or while the section
            // switch is shown.
            bool running = player.IsPlaying && counter.State == TimerState.Running;

            if (running)
            {
                foreach (Chip chip in player.Chips[0].Sections[section].TakeWhile(c => c.Time <= now))
                {
                    if (chip.IsHitted)
                        continue;
                    // Music and movie start from as far as the counter has passed their start chips.
                    if (chip.ChipType == Support.FileReader.Chips.MusicStartPoint)
                    {
                        chip.IsHitted = true;
                        if (player.Musics[section] is { IsEnable: true } music)
                        {
                            music.Time = (now - chip.Time) / 1000.0 / 1000.0;
                            music.Play(false);
                        }
                    }
                    else if (chip.ChipType == Support.FileReader.Chips.VideoStartPoint)
                    {
                        chip.IsHitted = true;
                        if (player.Movies[section] is { } movie)
                        {
                            movie.Time = (now - chip.Time) / 1000.0;
                            movie.Play(false);
                        }
                    }
                }
            }

            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                List<Chip> chips = player.Chips[i].Sections[section];
                if (RollingChip[i] is { } rolling && now >= rolling.RollEnd.Time)
                    RollingChip[i] = null;

                if (!player.IsPlaying)
                {
                    DrawingChip![i] = 0;
                    continue;
                }
                if (!running)
                    continue;

                // Go-go time follows the last chip passed; when it begins, the lane flashes.
                bool gogo = chips.LastOrDefault(c => c.Time <= now)?.IsGoGoTime ?? false;
                if (gogo && !player.IsGoGoTime[i])
                {
                    player.LaneFlash.GoGoStart[i].Reset();
                    player.LaneFlash.GoGoStart[i].Start();
                }
                player.IsGoGoTime[i] = gogo;

                // A roll or balloon is taken once, while the counter is between it and its end; it is
                // marked hit, so a broken balloon is not taken again. Auto rolls count from its start.
                if (RollingChip[i] is null
                    && chips.FirstOrDefault(c => c.RollEnd != null && !c.IsHitted && c.Time <= now && now < c.RollEnd.Time) is { } roll)
                {
                    roll.IsHitted = true;
                    RollingChip[i] = roll;
                    Logic.Player.Playing.RollCounter[i].Value = 0;
                }

                while (DrawingChip![i] < chips.Count - 1 && GetX(i, chips[DrawingChip[i]].RollEnd ?? chips[DrawingChip[i]], now) < -Koioto.Theme.Player_Notes.Note.Width)
                    DrawingChip[i]++;
            }

            base.Update();
        }

        public override void Draw()
        {
            var player = Koioto.Player;
            var theme = Koioto.Theme.Player_Notes;
            long now = player.Counter[player.SectionIndex].Value;
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                var option = Koioto.Settings.PlayingOption.GetPlayer(i);
                var judge = theme.JudgePoint.GetPlayer(i);
                List<Chip> chips = player.Chips[i].Sections[player.SectionIndex];
                // Later chips first, so that earlier notes lie on top.
                for (int k = chips.Count - 1; k >= DrawingChip![i]; k--)
                {
                    Chip chip = chips[k];
                    double x = GetX(i, chip, now);
                    if (x > Koioto.Theme.General.Width + theme.Note.Width)
                        continue;
                    if (chip.ChipType == Support.FileReader.Chips.BarLine)
                    {
                        Support.Util.SetThemeToTexture(BarLine, judge);
                        BarLine.Draw(x, judge.Y);
                    }
                    if (!chip.IsNote || !chip.CanShow)
                        continue;

                    var type = chip.NoteType;
                    bool isRoll = type is Support.FileReader.Notes.Roll or Support.FileReader.Notes.SmallRoll;
                    if (chip.RollEnd != null && type is Support.FileReader.Notes.Balloon or Support.FileReader.Notes.PotionBalloon)
                    {
                        // A balloon waits on the judge point until it ends, and is gone once broken.
                        if (type == Support.FileReader.Notes.Balloon && chip.RollCount >= chip.RollObjective)
                            continue;
                        x = GetX(i, chip, now, Math.Max(chip.Time, Math.Min(now, chip.RollEnd.Time)));
                    }
                    if (option.ShowNotes)
                    {
                        if (isRoll && chip.RollEnd != null)
                        {
                            // The body stretches from the head to the end cell.
                            int body = type == Support.FileReader.Notes.Roll ? 13 : 11;
                            double end = GetX(i, chip.RollEnd, now);
                            DrawCell(NoteTexture, theme.Note, body + 1, end, judge.Y);
                            DrawCell(NoteTexture, theme.Note, body, (x + end) / 2, judge.Y, scaleX: (end - x) / theme.Note.Width);
                        }
                        DrawCell(NoteTexture, theme.Note, (int)type, x, judge.Y);
                    }
                    if (option.ShowSENotes && !isRoll)
                        DrawCell(SENoteTexture, theme.SENote, (int)chip.SENote, x, judge.Y + theme.SENoteY);
                }
            }

            base.Draw();
        }

        /// <summary>
        /// Where the chip shown at time (its own time by default) stands on the player's lane with the
        /// counter at now: at its time it is on the judge point, and it moves by its BPM and the
        /// player's scroll speed.
        /// </summary>
        private static double GetX(int player, Chip chip, long now, long? time = null)
        {
            var theme = Koioto.Theme.Player_Notes;
            double speed = chip.BPM * Koioto.Settings.PlayingOption.GetPlayer(player).ScrollSpeed * theme.BeatWidth / 60000000.0;
            return theme.JudgePoint.GetPlayer(player).X + ((time ?? chip.Time) - now) * speed;
        }

        /// <summary>
        /// Draws cell index of a sheet whose cells lie side by side as the theme sizes them, faded and
        /// scaled on top of the theme's own values.
        /// </summary>
        internal static void DrawCell(Texture texture, SplitTexture theme, int index, double x, double y, double opacity = 1, double scaleX = 1, double scaleY = 1)
        {
            Support.Util.SetThemeToTexture(texture, theme);
            texture.Opacity *= opacity;
            texture.ScaleX *= scaleX;
            texture.ScaleY *= scaleY;
            texture.Draw(x, y, new System.Drawing.Rectangle(theme.Width * index, 0, theme.Width, theme.Height));
        }
    }
}
