/*
 * Drives playback of a chart split into sections, with the Counter, Chips, Musics, Movies,
 * Backgrounds and PlayLogs arrays set from outside before Enable. Enable creates the child scenes
 * and their draw order, wires event handlers and can arm an auto-start counter. Each Update reads
 * keys to start, stop, step between bar lines or hot-reload, then advances the current section's
 * counter and moves to the next section when it reaches its end. Scroller is an EaseOut that
 * overwrites the current counter's Value while it runs, and new starts are refused until it
 * finishes. When the last section's counter raises Ended, the scene changes to results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amaoto;
using Amaoto.Animation;
using Koioto.Support;
using Koioto.Support.FileReader;
using Koioto.Support.Log;
using Koioto.Plugin;
using Koioto.Logic;
using Koioto.Logic.Player;
using Koioto.Properties;
using DxLibDLL;
using Koioto.Theme;
using DrawOrder = Koioto.Logic.DrawOrder;

namespace Koioto.Scene.Player;

public class Player : Amaoto.Scene
{
    public event EventHandler<Counter>? PlayStarted;
    public event EventHandler<Counter>? PlayStopped;
    public event EventHandler<int>? SectionChanged;
    public event EventHandler<EaseOut>? Scroller_Started;
    public event EventHandler<EaseOut>? Scroller_Scrolled;
    /// <summary>
    /// Duration handed to every EaseOut scroll that Update and Stop create.
    /// </summary>
    private readonly int ScrollingTime = 500000;
    
    /// <summary>
    /// Non-null only while a scroll is animating; Update clears it once its counter reaches
    /// Finished, and the Start key and auto-start do nothing until then.
    /// </summary>
    public EaseOut? Scroller { get; private set; }

    /// <summary>
    /// Taken from the first player's chart, so every player is expected to have the same number of
    /// sections; First() throws if Chips is empty.
    /// </summary>
    public long SectionCount => Chips.First().Sections.Length;

    public bool HasMultipleSections => SectionCount > 1;

    public ChartMetadata ChartMetadata { get; internal set; } = null!;

    public Playable[] Chips { get; internal set; } = null!;

    public PlayLog[] PlayLogs { get; internal set; } = null!;

    public Sound[] Musics { get; internal set; } = null!;

    public Movie?[] Movies { get; internal set; } = null!;

    public Texture?[] Backgrounds { get; internal set; } = null!;

    /// <summary>
    /// One counter per section, indexed by SectionIndex; the Ended event of the last one leads to
    /// the results scene.
    /// </summary>
    public Counter[] Counter { get; internal set; } = null!;

    public int SectionIndex { get; private set; }

    public bool IsPlaying { get; private set; }

    public bool[] IsAutoPlaying { get; internal set; } = null!;

    public bool[] IsGoGoTime { get; internal set; } = null!;

    public double[] BasedScrollSpeed { get; internal set; } = null!;

    /// <summary>
    /// Counter value at the moment playback last began; pressing Stop while already stopped scrolls
    /// back to it.
    /// </summary>
    private long BeforeStartTime;

    private Counter? AutoStart;

    public List<Action> DrawOrder { get; private set; } = null!;

    public Notes Notes { get; private set; } = null!;

    public Background Background { get; private set; } = null!;

    public Combo Combo { get; private set; } = null!;

    public SongTitle SongTitle { get; private set; } = null!;

    public JudgeCircle JudgeCircle { get; private set; } = null!;

    public JudgeText JudgeText { get; private set; } = null!;

    public NoteHit NoteHit { get; private set; } = null!;

    internal SectionSwitch SectionSwitch { get; private set; } = null!;

    public Cover Cover { get; private set; } = null!;

    public Score Score { get; private set; } = null!;

    public GoGoSplash GoGoSplash { get; private set; } = null!;
    
    public MiniTaiko MiniTaiko { get; private set; } = null!;

    public Roll Roll { get; private set; } = null!;

    public Balloon Balloon { get; private set; } = null!;

    public LaneFlash LaneFlash { get; private set; } = null!;

    internal NoteBump NoteBump { get; private set; } = null!;

    internal NoteFly NoteFly { get; private set; } = null!;

    internal MeasuresInfo MeasuresInfo { get; private set; } = null!;

    internal Escape Escape { get; private set; } = null!;

    public override void Enable()
    {
        Notes = new Notes();
        Background = new Background();
        SongTitle = new SongTitle();
        Combo = new Combo();
        JudgeCircle = new JudgeCircle();
        JudgeText = new JudgeText();
        NoteHit = new NoteHit();
        SectionSwitch = new SectionSwitch();
        Cover = new Cover();
        Score = new Score();
        GoGoSplash = new GoGoSplash();
        MiniTaiko = new MiniTaiko();
        Roll = new Roll();
        Balloon = new Balloon();
        LaneFlash = new LaneFlash();
        NoteBump = new NoteBump();
        NoteFly = new NoteFly();
        MeasuresInfo = new MeasuresInfo();
        Escape = new Escape();

        ChildScene.Clear();
        AddChildScene(Notes);
        AddChildScene(Background);
        AddChildScene(SongTitle);
        AddChildScene(Combo);
        AddChildScene(JudgeCircle);
        AddChildScene(JudgeText);
        AddChildScene(NoteHit);
        AddChildScene(SectionSwitch);
        AddChildScene(Cover);
        AddChildScene(Score);
        AddChildScene(GoGoSplash);
        AddChildScene(MiniTaiko);
        AddChildScene(Roll);
        AddChildScene(Balloon);
        AddChildScene(LaneFlash);
        AddChildScene(NoteBump);
        AddChildScene(NoteFly);
        AddChildScene(MeasuresInfo);
        AddChildScene(Escape);

        // Built after all AddChildScene calls so that each child can take its place among the
        // overlay plugins in the theme's player order.
        DrawOrder = Logic.DrawOrder.GetDrawOrder(ChildScene, Koioto.OverlayPlugin.Plugins, Koioto.Theme.DrawOrder.Player);

        BeforeStartTime = 0;

        IsPlaying = false;
        
        SectionIndex = 0;

        var sectionSwitch = Koioto.Theme.Player_SectionSwitch;
        // Example: StopDuration 1000 and InOutDuration 300 give 1600, so the wait counter runs
        // from 0 to 1599.
        var animationDuration = sectionSwitch.StopDuration + sectionSwitch.InOutDuration * 2;
        SectionAnimationWait = new Counter(0, animationDuration - 1);
        // The wait delays the next section's counter until the section switch animation is over;
        // the handler then starts Counter[SectionIndex].
        SectionAnimationWait.Ended += SectionAnimationWait_Ended;

        Koioto.PlayingInfo = Koioto.NowSong.Info.Title ?? "";

        if (Koioto.Settings.AutoStart)
        {
            sectionSwitch = Koioto.Theme.Player_SectionSwitch;
            // With a single section there is no switch animation to wait for, so the auto-start
            // counter gets a zero-length range.
            var d = HasMultipleSections
                ? sectionSwitch.StopDuration + sectionSwitch.InOutDuration * 2
                : 0;
            AutoStart = new Counter(0, d);
            AutoStart.Ended += AutoStart_Ended;
            AutoStart.Start();
        }

        Escape.Escaped += Escape_Escaped;
        // Only the last section's counter ends the play; the earlier ones are handled by the
        // section advance in Update.
        Counter.Last().Ended += Playing_Ended;
        Koioto.WindowFocused += Koioto_WindowFocused;
        Scroller_Started += Player_Scroller_Started;
        Scroller_Scrolled += Player_Scroller_Scrolled;
        SectionChanged += Player_SectionChanged;

        base.Enable();

        // Plugins learn about section 0 for each player before SectionChanged runs, the same order
        // Update uses on later section changes.
        for (var i = 0; i < Koioto.Settings.Player; i++)
        {
            foreach (var p in Koioto.OverlayPlugin.Plugins)
            {
                p.OnChangedSection(SectionIndex, i, Chips[i].Sections[SectionIndex]);
            }
        }
        SectionChanged?.Invoke(this, SectionIndex);
    }

    /// <summary>
    /// Clears the processed-chip position and go-go state for each player, so that note processing
    /// in the new section starts from its first chip.
    /// </summary>
    private void Player_SectionChanged(object? sender, int e)
    {
        for (var i = 0; i < Koioto.Settings.Player; i++)
        {
            Playing.ProcessedChip[i] = 0;

            IsGoGoTime[i] = false;
        }
    }

    /// <summary>
    /// Runs once the section switch wait is over and starts the counter of the section just
    /// entered.
    /// </summary>
    private void SectionAnimationWait_Ended(object? sender, EventArgs e)
    {
        Counter[SectionIndex]?.Start();
    }

    /// <summary>
    /// After a scroll lands, the section's movie, if there is one, is moved to EndPoint / 1000, the
    /// same divisor Start uses for movie time.
    /// </summary>
    private void Player_Scroller_Scrolled(object? sender, EaseOut e)
    {
        if (Movies[SectionIndex] == null) return;
        Movies[SectionIndex]!.Time = e.EndPoint / 1000.0;
    }

    /// <summary>
    /// Go-go state is taken from the first chip at or after the scroll destination, and is false
    /// when no chip lies there. The lane flash restarts only on a false-to-true change.
    /// </summary>
    private void Player_Scroller_Started(object? sender, EaseOut e)
    {
        for (var i = 0; i < Koioto.Settings.Player; i++)
        {
            var b = IsGoGoTime[i];
            var c = Chips[i].Sections[SectionIndex].FirstOrDefault(c => c.Time >= e.EndPoint);
            IsGoGoTime[i] = c != null && c.IsGoGoTime;
            if (!b && IsGoGoTime[i])
            {
                LaneFlash.GoGoStart[i].Reset();
                LaneFlash.GoGoStart[i].Start();
            }
        }
    }

    /// <summary>
    /// Releases the loaded media, drops both animations, detaches the handlers Enable attached and
    /// clears the playing info shown elsewhere.
    /// </summary>
    public override void Disable()
    {
        Array.ForEach(Backgrounds, d =>
        {
            d?.Dispose();
        });
        Array.ForEach(Movies, d =>
        {
            d?.Dispose();
        });
        Array.ForEach(Musics, d =>
        {
            d?.Dispose();
        });
        Scroller = null;
        AutoStart = null;
        
        Koioto.WindowFocused -= Koioto_WindowFocused;
        // HotReload moves this handler to the replacement last counter, so this removes it from
        // whichever counter currently holds it.
        Counter.Last().Ended -= Playing_Ended;
        Escape.Escaped -= Escape_Escaped;
        Scroller_Started -= Player_Scroller_Started;
        Scroller_Scrolled -= Player_Scroller_Scrolled;
        SectionChanged -= Player_SectionChanged;
        SectionAnimationWait.Ended -= SectionAnimationWait_Ended;
        SectionAnimationWait = null!;
        Koioto.PlayingInfo = "";

        base.Disable();
    }
    
    private Counter SectionAnimationWait = null!;

    public override void Update()
    {
        AutoStart?.Tick();
        // Start is ignored while playing and also while a scroll is in progress.
        if (Key.IsPushed(Koioto.Settings.KeyInput.Start) && !IsPlaying)
        {
            if (Scroller == null)
                Start();
        }

        // Stop works in both states: it halts playback or, when already stopped, rewinds to
        // BeforeStartTime.
        if (Key.IsPushed(Koioto.Settings.KeyInput.Stop))
        {
            Stop();
        }

        if (!IsPlaying)
        {
            // Measure stepping only works while stopped and reads bar lines from player 0's chart.
            // Ctrl jumps to the section's last bar line, Shift moves up to 8 bar lines forward,
            // and with no modifier it moves one bar line forward.
            if (Key.IsPushed(Koioto.Settings.KeyInput.NextMeasure))
            {
                var counter = Counter[SectionIndex];
                long? t = null;
                var chips = Chips[0].Sections[SectionIndex];
                if (Key.IsPushing(KeyList.CTRL) || Key.IsPushing(KeyList.RightCtrl))
                {
                    var lastBarLine = chips.LastOrDefault(c => c.ChipType == Support.FileReader.Chips.BarLine);
                    if (lastBarLine != null)
                    {
                        t = lastBarLine.Time;
                    }
                }
                else if (Key.IsPushing(KeyList.SHIFT) || Key.IsPushing(KeyList.RightShift))
                {
                    var n = 8;
                    // The search starts from the pending scroll destination when a scroll is
                    // running, so repeated presses chain. Example: bar lines every 1000 and
                    // counter at 1500 give 2000…9000 for Take(8), and 9000 is chosen; with only 3
                    // remaining, the last of those is chosen.
                    var barLines = chips.Where(c => c.ChipType == Support.FileReader.Chips.BarLine && c.Time > (Scroller?.EndPoint ?? counter.Value));
                    var nextBarLines = barLines.Take(n);
                    var barLine = nextBarLines.LastOrDefault();
                    if (barLine != null)
                    {
                        t = barLine.Time;
                    }
                }
                else
                {
                    var n = 1;
                    var barLines = chips.Where(c => c.ChipType == Support.FileReader.Chips.BarLine && c.Time > (Scroller?.EndPoint ?? counter.Value));
                    var nextBarLines = barLines.Take(n);
                    var barLine = nextBarLines.LastOrDefault();
                    if (barLine != null)
                    {
                        t = barLine.Time;
                    }
                }

                if (t != null)
                {
                    // The animation always starts from the counter's current value, so a press
                    // during a scroll restarts from wherever the counter has reached; both ends
                    // are cast to int.
                    Scroller = new EaseOut((int)counter.Value, (int)t, ScrollingTime);
                    Scroller.Start();
                    Scroller_Started?.Invoke(this, Scroller);
                }
            }

            // Ctrl rewinds to 0, Shift moves up to 8 bar lines back, and with no modifier it moves
            // to the nearest earlier bar line.
            if (Key.IsPushed(Koioto.Settings.KeyInput.PrevMeasure))
            {
                var counter = Counter[SectionIndex];
                long? t = null;
                var chips = Chips[0].Sections[SectionIndex];
                if (Key.IsPushing(KeyList.CTRL) || Key.IsPushing(KeyList.RightCtrl))
                {
                    t = 0;
                }
                else if (Key.IsPushing(KeyList.SHIFT) || Key.IsPushing(KeyList.RightShift))
                {
                    var n = 8;
                    var barLines = chips.Where(c => c.ChipType == Support.FileReader.Chips.BarLine && c.Time < (Scroller?.EndPoint ?? counter.Value));
                    // Reversing orders the earlier bar lines nearest-first, so the last of Take(8)
                    // is the eighth one back. Example: counter at 9500 and bar lines every 1000
                    // give 9000, 8000, … 2000, so 2000 is chosen.
                    var previousBarLines = barLines.Reverse().Take(n);
                    var barLine = previousBarLines.LastOrDefault();
                    if (barLine != null)
                    {
                        t = barLine.Time;
                    }
                }
                else
                {
                    // The comparison is strict, so a counter sitting exactly on a bar line moves
                    // to the one before it.
                    var barLine = Chips[0].Sections[SectionIndex].LastOrDefault(c => c.ChipType == Support.FileReader.Chips.BarLine && c.Time < (Scroller?.EndPoint ?? counter.Value));
                    if (barLine != null)
                    {
                        t = barLine.Time;
                    }
                }

                if (t != null)
                {
                    Scroller = new EaseOut((int)counter.Value, (int)t, ScrollingTime);
                    Scroller.Start();
                    Scroller_Started?.Invoke(this, Scroller);
                }
            }


            // Reloading is only offered while stopped, because HotReload replaces Chips and the
            // counters.
            if (Key.IsPushed(Koioto.Settings.KeyInput.HotReload))
            {
                HotReload();
            }
        }

        // Each frame of a scroll writes the eased position into the counter's Value.
        // Scroller_Scrolled fires once, on the frame the animation finishes, before Scroller is
        // cleared.
        if (Scroller != null)
        {
            Scroller.Tick();
            Counter[SectionIndex].Value = (long)Scroller.GetAnimation();
            if (Scroller.Counter.State == TimerState.Finished)
            {
                Scroller_Scrolled?.Invoke(this, Scroller);
                Scroller = null;
            }
        }

        if (IsPlaying)
        {
            Counter[SectionIndex]?.Tick();
            SectionAnimationWait?.Tick();


            // Reaching the end moves to the next section. Past the last section the index is
            // stepped back and playback stops. Otherwise the switch wait restarts, and the new
            // counter stays idle until the wait ends.
            if (Counter[SectionIndex].Value >= Counter[SectionIndex].End)
            {
                SectionIndex++;
                if (Counter.Length <= SectionIndex)
                {
                    SectionIndex--;
                    IsPlaying = false;
                }
                else
                {
                    SectionAnimationWait!.Reset();
                    SectionAnimationWait.Start();
                    for (var i = 0; i < Koioto.Settings.Player; i++)
                    {
                        foreach (var p in Koioto.OverlayPlugin.Plugins)
                        {
                            p.OnChangedSection(SectionIndex, i, Chips[i].Sections[SectionIndex]);
                        }
                    }
                    SectionChanged?.Invoke(this, SectionIndex);
                }
            }

            // Over-note handling and auto play run only while playing, whereas ManualPlaying below
            // runs every frame.
            Playing.ProcessOverNotes();

            Playing.AutoPlaying();
        }

        foreach (var p in Koioto.OverlayPlugin.Plugins)
        {
            // Plugins receive the current section's counter value every frame, including while
            // stopped or scrolling.
            p.OnPlayer(Counter[SectionIndex].Value);
        }

        Playing.ManualPlaying();

        foreach (var scene in ChildScene)
        {
            scene.Update();
        }

        base.Update();
    }


    /// <summary>
    /// Re-reads the current song file and course through the file reader plugin and computes SE
    /// notes for each playable before swapping Chips. Each section's counter is then rebuilt to end
    /// at the Time of the chip Max picks from the players' last chips, keeping the current value.
    /// The elapsed high-performance count divided by 1000 is reported. On an exception the previous
    /// Chips are put back and a failure notice is shown.
    /// </summary>
    private void HotReload()
    {
        var s = DX.GetNowHiPerformanceCount();
        var p = Koioto.NowSong.Info.FilePath;
        var e = Path.GetExtension(p);
        var c = Chips;
        try
        {
            var d = Koioto.FileReaderPlugin.GetPlayables(e, p, Koioto.NowSongCourse);
            foreach (var playable in d)
            {
                Logic.Player.SENotes.CalcSENotes(playable);
            }
            Chips = null!;
            Chips = d;
            // The handler leaves the old last counter before it is replaced and is attached to the
            // new one afterwards, so finishing still leads to results.
            Counter.Last().Ended -= Playing_Ended;
            for (var section = 0; section < Koioto.Player.Counter.Length; section++)
            {
                var t = Koioto.Player.Chips.Max(d => d.Sections[section].Last());
                var v = Koioto.Player.Counter[section].Value;
                Koioto.Player.Counter[section] = new Counter(0, t.Time);
                // The previous position is carried over so the reload does not move the playhead.
                Koioto.Player.Counter[section].Value = v;
            }
            Counter.Last().Ended += Playing_Ended;

            var n = DX.GetNowHiPerformanceCount() - s;
            Koioto.NotificationManager.AddNotification(new Support.Notification(Common.KoiotoSystem,
                string.Format(Message.HotReload, n / 1000.0)));
        }
        catch (Exception)
        {
            Koioto.NotificationManager.AddNotification(new Support.Notification(Common.KoiotoSystem,
                Message.HotReloadFailed));
            Chips = c;
        }
    }

    /// <summary>
    /// Draw runs the delegates built in Enable, so the drawing order follows the theme and plugins
    /// rather than the order of ChildScene.
    /// </summary>
    public override void Draw()
    {
        foreach (var draw in DrawOrder)
        {
            draw();
        }

        base.Draw();
    }

    private void Playing_Ended(object? sender, EventArgs e)
    {
        // Detached first so a repeated Ended cannot begin a second transition. The change to
        // Result starts from the screen centre and passes along Loading.
        Counter.Last().Ended -= Playing_Ended;
        var t = Koioto.Theme.General;
        Logic.SceneChange.Change(t.Width / 2, t.Height / 2, null, Koioto.Player, Koioto.Result, new Amaoto.Scene[] { Koioto.Loading });
    }

    /// <summary>
    /// Auto-start does nothing if the user has already started or a scroll is still running.
    /// </summary>
    private void AutoStart_Ended(object? sender, EventArgs e)
    {
        if (!IsPlaying && Scroller == null)
        {
            Start();
        }
    }

    private void Escape_Escaped(object? sender, EventArgs e)
    {
        // Ignored during a scene change, so pressing Escape repeatedly triggers only one
        // transition back to song select.
        if (!Koioto.SceneChanger.IsChangingScene)
        {
            Koioto.SystemSound.Cancel?.Play();
            Koioto.SceneChange(Koioto.Player, Koioto.SongSelect);
        }
    }

    private void Koioto_WindowFocused(object? sender, EventArgs e)
    {
        // Regaining window focus reloads the chart only when stopped and the setting is enabled.
        if (!IsPlaying && Koioto.Settings.ActiveHotReload)
        {
            HotReload();
        }
    }

    /// <summary>
    /// Resumes from the counter's current position. For each player, the index of the last note
    /// before that position becomes the starting drawing and processed chip, or 0 when there is
    /// none, so earlier notes are skipped. Movie and music seek and play only when the counter is
    /// strictly past their start chips. Those chips are marked hit so they do not fire again.
    /// </summary>
    private void Start()
    {
        var counter = Counter[SectionIndex];

        var startPoint = Chips[0].Sections[SectionIndex].FirstOrDefault(c => c.ChipType == Support.FileReader.Chips.MusicStartPoint);
        var videoStartPoint = Chips[0].Sections[SectionIndex].FirstOrDefault(c => c.ChipType == Support.FileReader.Chips.VideoStartPoint);

        var drawChips = new int[Koioto.Settings.Player];
        for (var i = 0; i < drawChips.Length; i++)
        {
            var lastNote = Chips[i].Sections[SectionIndex].LastOrDefault(c => c.IsNote && c.Time < counter.Value);
            drawChips[i] = lastNote != null ? Chips[i].Sections[SectionIndex].IndexOf(lastNote) : 0;
        }

        if (videoStartPoint != null && counter.Value > videoStartPoint.Time && Movies[SectionIndex] != null)
        {
            Movies[SectionIndex]!.Time = (counter.Value - videoStartPoint.Time) / 1000.0;
            Movies[SectionIndex]!.Play(false);
            videoStartPoint.IsHitted = true;
        }

        if (startPoint != null && counter.Value > startPoint.Time && Musics[SectionIndex] != null && Musics[SectionIndex]!.IsEnable)
        {
            // Example: counter 3,000,000 and start point 1,000,000 give a music time of 2.0, while
            // the movie above would get 2000 from the same values.
            Musics[SectionIndex]!.Time = (counter.Value - startPoint.Time) / 1000.0 / 1000.0;
            Musics[SectionIndex]!.Play(false);
            startPoint.IsHitted = true;
        }

        counter.Start();
        // Recorded so that a later Stop press while stopped can scroll back to this starting
        // point.
        BeforeStartTime = counter.Value;
        for (var i = 0; i < Koioto.Settings.Player; i++)
        {
            if (Notes.DrawingChip != null)
                Notes.DrawingChip[i] = drawChips[i];
            Playing.ProcessedChip[i] = drawChips[i];
        }
        IsPlaying = true;
        // PlayStarted receives the counter that has just started.
        PlayStarted?.Invoke(this, counter);
    }

    private void Stop()
    {
        // When already stopped, Stop scrolls back to where the last playback began instead of
        // halting anything.
        if (!IsPlaying)
        {
            var c = Counter[SectionIndex];
            Scroller = new EaseOut((int)c.Value, (int)BeforeStartTime, ScrollingTime);
            Scroller.Start();
            Scroller_Started?.Invoke(this, Scroller);
            return;
        }

        // The counter stops but keeps its value, so the playhead stays where playback ended.
        Counter[SectionIndex].Stop();

        IsPlaying = false;
        PlayStopped?.Invoke(this, Counter[SectionIndex]);
        Movies[SectionIndex]?.Stop();
        Musics[SectionIndex]?.Stop();

        // For each player, this section's combo, score, judge and replay logs and the overall
        // combo are reset. The section's chips get back their unhit state, visibility and empty
        // judge, so the section can be played again from any point.
        for (var i = 0; i < Koioto.Settings.Player; i++)
        {
            Notes.RollingChip[i] = null;
            PlayLogs[i].ComboLogs[SectionIndex].Reset();
            PlayLogs[i].ComboLogs[SectionIndex].ResetMaxCombo();
            PlayLogs[i].Combo.Reset();
            PlayLogs[i].Combo.ResetMaxCombo();
            PlayLogs[i].ScoreLogs[SectionIndex].Reset();
            PlayLogs[i].JudgeLogs[SectionIndex].Reset();
            PlayLogs[i].ReplayLogs[SectionIndex].Reset();
            
            foreach (var c in Chips[i].Sections[SectionIndex])
            {
                c.IsHitted = false;
                if (c.IsNote)
                {
                    c.CanShow = true;
                    c.Judge = Support.FileReader.Judge.Null;
                    // Roll counts are cleared only for the roll, small roll and balloon note
                    // types.
                    if (c.NoteType is Support.FileReader.Notes.Roll or Support.FileReader.Notes.SmallRoll or Support.FileReader.Notes.Balloon)
                    {
                        c.RollCount = 0;
                    }
                }
            }
        }
    }
}
