/*
 * Shows, for each player, a roll counter that appears while a roll note is being hit and fades
 * away after the roll ends. Enable loads the number textures, whose file names are count
 * thresholds, and builds per-player animators. Update watches the player's current rolling chip:
 * it starts the fade-in and pop-in when a roll begins, restarts a jump on every count change, and
 * starts the fade-out and pop-out when the chip clears. Draw reads those animators to set opacity,
 * vertical offset and vertical scale. Every array is created in Enable and set to null in Disable,
 * so Update and Draw need Enable to have run first.
 */
using System;
using System.IO;
using System.Linq;
using Amaoto.Animation;
using Koioto.Support;
using Koioto.Support.Theme;

namespace Koioto.Scene.Player
{
    public class Roll : Amaoto.Scene
    {
        /// <summary>
        /// True while a roll is being tracked for that player; set when a qualifying chip appears
        /// and cleared when the rolling chip becomes null.
        /// </summary>
        private bool[] IsRolling;

        /// <summary>
        /// The chip whose count is drawn; it is kept after the roll ends and only cleared once the
        /// fade-out sequence finishes, so the last count stays visible while fading.
        /// </summary>
        private Support.FileReader.Chip[] Chip;
        private EaseOut[] FadeIn;
        private Sequencer[] FadeOut;
        private EaseOutBack[] PopIn;
        private Sequencer[] PopOut;
        private EaseIn[] Jump;

        private Amaoto.Texture RollBackground;
        private Amaoto.Texture[] RollTex;
        /// <summary>
        /// Threshold parsed from each number texture's file name, in the same order as RollTex,
        /// which GetIndexFromCombo scans to pick a style for a count.
        /// </summary>
        private long[] RollTexName;

        private Support.Player<NumberTexture>[] RollTheme;

        /// <summary>
        /// Last roll count seen per player, compared each frame to decide when to restart the jump.
        /// </summary>
        private long[] RollCounter;

        public override void Enable()
        {
            string[] rollNumbers =
                Directory.GetFiles(System.IO.Path.Combine(Bridge.ThemeDir, "Player/Roll/RollNumber"), "*.png").ToArray();
            // A natural sort gives ascending thresholds (for example 5, 50, 100 rather than 100,
            // 5, 50), which the backward scan in GetIndexFromCombo depends on.
            Array.Sort(rollNumbers, new Talsadex.Text.NaturalComparer());

            RollTheme = Koioto.Theme.Player_Roll.RollTexture;

            // Only files whose name parses as an integer are kept, so the long.Parse below
            // succeeds on each of them.
            string[] fileNames = rollNumbers.Where((f) => int.TryParse(System.IO.Path.GetFileNameWithoutExtension(f), out _)).ToArray();
            RollTex = new Amaoto.Texture[fileNames.Count()];
            for (int i = 0; i < RollTex.Length; i++)
            {
                RollTex[i] = new Amaoto.Texture(fileNames[i]);
            }

            RollTexName = new long[RollTex.Length];
            for (int i = 0; i < RollTexName.Length; i++)
            {
                RollTexName[i] = long.Parse(System.IO.Path.GetFileNameWithoutExtension(RollTex[i].FileName));
            }

            RollBackground = new Amaoto.Texture(System.IO.Path.Combine(Bridge.ThemeDir, "Player/Roll/RollBackground.png"));

            IsRolling = new bool[Koioto.Settings.Player];

            FadeIn = new EaseOut[Koioto.Settings.Player];
            for (int i = 0; i < FadeIn.Length; i++)
            {
                FadeIn[i] = new EaseOut(0, 1, 500000);
            }

            FadeOut = new Sequencer[Koioto.Settings.Player];
            for (int i = 0; i < FadeOut.Length; i++)
            {
                FadeOut[i] = new Sequencer();
                // Holds full opacity for 1000000, then eases to 0 over 500000, so the counter
                // lingers after the roll ends before vanishing.
                FadeOut[i]
                    .AddAnimator(new Amaoto.Animation.Blank(1, 1000000))
                    .AddAnimator(new EaseIn(1, 0, 500000));
            }

            PopIn = new EaseOutBack[Koioto.Settings.Player];
            for (int i = 0; i < FadeIn.Length; i++)
            {
                // Starts at the theme's PoppingDistance offset and eases back to 0 with an
                // overshoot.
                PopIn[i] = new EaseOutBack(Koioto.Theme.Player_Roll.PoppingDistance, 0, 500000);
            }

            PopOut = new Sequencer[Koioto.Settings.Player];
            for (int i = 0; i < FadeOut.Length; i++)
            {
                PopOut[i] = new Sequencer();
                // Waits the same 1000000 as the fade-out before easing to PoppingDistance, so
                // movement and fading finish together.
                PopOut[i]
                    .AddAnimator(new Amaoto.Animation.Blank(0, 1000000))
                    .AddAnimator(new EaseInBack(0, Koioto.Theme.Player_Roll.PoppingDistance, 500000));
            }

            Jump = new EaseIn[Koioto.Settings.Player];
            for (int i = 0; i < Jump.Length; i++)
            {
                // Eases from 110 to 100; Draw divides by 100, giving a vertical scale that drops
                // from 1.1 to 1.0 after each new hit.
                Jump[i] = new EaseIn(
                    110,
                    100,
                    Koioto.Theme.Player_Roll.NumberJumpingTime);
            }

            RollCounter = new long[Koioto.Settings.Player];
            Chip = new Support.FileReader.Chip[Koioto.Settings.Player];

            base.Enable();
        }

        public override void Disable()
        {
            Array.ForEach(RollTex, (t) => t?.Dispose());
            RollBackground?.Dispose();

            IsRolling = null;
            RollTex = null;
            RollTexName = null;
            Chip = null;
            FadeIn = null;
            FadeOut = null;
            PopIn = null;
            PopOut = null;
            Jump = null;
            RollCounter = null;

            base.Disable();
        }

        public override void Update()
        {
            if (Koioto.Player is null)
            {
                base.Update();
                return;
            }

            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                if (!IsRolling[i])
                {
                    // Balloons are excluded and the count must be positive, so the counter only
                    // appears after the first hit of a roll.
                    var currentNote = Koioto.Player.Notes.RollingChip[i];
                    if (currentNote is not null
                        && currentNote.NoteType != Support.FileReader.Notes.Balloon
                        && currentNote.RollCount > 0)
                    {
                        Chip[i] = currentNote;
                        IsRolling[i] = true;

                        // In-animations restart and any out-animation left over from an earlier
                        // roll is stopped and rewound, so a roll that starts during a fade-out is
                        // shown again at full opacity.
                        FadeIn[i].Reset();
                        FadeIn[i].Start();

                        PopIn[i].Reset();
                        PopIn[i].Start();

                        FadeOut[i].Stop();
                        FadeOut[i].Reset();

                        PopOut[i].Stop();
                        PopOut[i].Reset();
                    }
                }
                else if (IsRolling[i])
                {
                    var currentNote = Koioto.Player.Notes.RollingChip[i];
                    // A null chip means the roll has ended; Chip[i] is left set so Draw can keep
                    // showing the final count during the fade-out.
                    if (currentNote is null)
                    {
                        IsRolling[i] = false;

                        FadeOut[i].Start();
                        PopOut[i].Start();
                    }
                    else
                    {
                        int rollCount = currentNote.RollCount;
                        // The jump restarts only when the count changes: going from 4 to 5
                        // restarts it, staying at 5 does not.
                        if (RollCounter[i] != rollCount)
                        {
                            Jump[i].Reset();
                            Jump[i].Start();
                            RollCounter[i] = rollCount;
                        }
                    }
                }
                FadeIn[i].Tick();
                FadeOut[i].Update();
                PopIn[i].Tick();
                PopOut[i].Update();
                Jump[i].Tick();

                // When the fade-out completes, the chip is dropped, which stops the number from
                // being drawn, and both out-sequences are rewound for the next roll.
                if (FadeOut[i].IsFinished())
                {
                    Chip[i] = null;

                    FadeOut[i].Stop();
                    FadeOut[i].Reset();

                    PopOut[i].Stop();
                    PopOut[i].Reset();
                }
            }

            base.Update();
        }

        public override void Draw()
        {
            for (int i = 0; i < Koioto.Settings.Player; i++)
            {
                NormalTexture rollBackgroundTheme = Koioto.Theme.Player_Roll.RollBackground.GetPlayer(i);
                Support.Util.SetThemeToTexture(RollBackground, rollBackgroundTheme);

                // Opacity factor: the fade-in value while it runs, else the fade-out step while
                // that sequence is unfinished, else 1.
                double effect = 1.0;

                if (FadeIn[i].Counter.State == Amaoto.TimerState.Running)
                {
                    effect = GetOpacity(FadeIn[i]);
                }
                else if (!FadeOut[i].IsFinished())
                {
                    effect = GetOpacity(FadeOut[i].GetCurrentAnimator());
                }

                // Multiplied onto the opacity the theme has just set, rather than replacing it.
                RollBackground.Opacity *= effect;

                if (Chip[i] is not null)
                {
                    int rollCount = Chip[i].RollCount;
                    int[] digits = Support.Util.GetDigitsFromLong(rollCount);

                    // Null when the count is below every threshold; then neither the background
                    // nor the digits are drawn.
                    int? teIndex = GetIndexFromCombo(rollCount, RollTexName);
                    if (teIndex is not null)
                    {
                        // Vertical offset: the pop-in value while it runs, else the current
                        // pop-out step while unfinished, else 0.
                        double poppingRate
                            = PopIn[i].Counter.State == Amaoto.TimerState.Running ? PopIn[i].GetAnimation()
                            : !PopOut[i].IsFinished() ? PopOut[i].GetCurrentAnimator().GetAnimation() : 0.0;

                        var poppingD = (0.0f, (float)poppingRate);

                        RollBackground.Draw(rollBackgroundTheme.X + poppingD.Item1, rollBackgroundTheme.Y + poppingD.Item2);

                        // Jump values of 110 down to 100 become a ScaleY of 1.1 down to 1.0 for
                        // every number texture.
                        ApplyRate((float)(Jump[i].GetAnimation() / 100f), i);

                        for (int j = 0; j < digits.Length; j++)
                        {
                            // Theme entry for the same threshold style as the texture; each digit
                            // is placed around its X/Y plus the pop offset with centred alignment.
                            var current = RollTheme[teIndex.Value].GetPlayer(i);
                            var point
                                = current.GetDrawPoint(
                                    rollCount,
                                    j,
                                    current.X + poppingD.Item1,
                                    current.Y + poppingD.Item2,
                                    Align.Center);
                            Amaoto.Texture t = GetTextureFromCombo(rollCount, RollTex, RollTexName);
                            Support.Util.SetThemeToTexture(t, current);
                            // Multiplied after the theme resets opacity, so the fade applies to
                            // the digits as well as the background.
                            t.Opacity *= effect;
                            t.Draw(
                                point.Item1,
                                point.Item2,
                                current.GetRectangle(digits[j]));
                        }
                    }
                }
            }

            base.Draw();
        }

        private Amaoto.Texture GetTextureFromCombo(long combo, Amaoto.Texture[] tex, long[] name)
        {
            int? index = GetIndexFromCombo(combo, name);
            if (index is null)
                return null;

            var t = tex[index.Value];
            return t;
        }

        private int? GetIndexFromCombo(long combo, long[] name)
        {
            // Scans from the highest threshold down and returns the first one not above the count:
            // with thresholds {0, 50, 100} and count 73 it returns 1; with {10, 50} and count 5 it
            // returns null.
            for (int i = name.Length - 1; i >= 0; i--)
            {
                if (combo >= name[i])
                    return i;
            }
            return null;
        }

        private void ApplyOpacity(Amaoto.Animation.Animator animator, int player)
            => ApplyOpacity((float)animator.GetAnimation(), player);

        private double GetOpacity(Amaoto.Animation.Animator animator)
            => animator.GetAnimation();

        /// <summary>
        /// Sets the background and all number textures to the same absolute opacity, overwriting
        /// instead of multiplying.
        /// </summary>
        private void ApplyOpacity(float opacity, int player)
        {
            RollBackground.Opacity = opacity;
            Array.ForEach(RollTex, (t) => t.Opacity = opacity);
        }

        private void ApplyRate(float rate, int player)
        {
            // Sets ScaleY on every number texture at once; the textures are shared by all players.
            Array.ForEach(RollTex, (t) => t.ScaleY = rate);
        }
    }
}
