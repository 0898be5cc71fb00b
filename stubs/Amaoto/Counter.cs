// Replaces the engine library Amaoto: a counter of elapsed microseconds (DX.GetNowHiPerformanceCount) divided by an interval.
using DxLibDLL;

namespace Amaoto;

public enum TimerState { Stopped, Running, Finished }

/// <summary>
/// Value = Begin + elapsed µs / Interval while running, taken at each Tick and kept across
/// Stop/Start. Past End it wraps to Begin when Loop (firing Ended each time), else at End it stays,
/// becomes Finished and fires Ended once.
/// </summary>
public class Counter(long begin, long end, long interval = 1, bool loop = false)
{
    private long value = begin;
    private long BaseValue, Since;

    private readonly long Begin = begin, Interval = interval;
    internal bool Loop { get; set; } = loop;
    public long End { get; } = end;
    public TimerState State { get; private set; }

    public event EventHandler Ended;

    /// <summary>
    /// Setting it while running carries on counting from the new value.
    /// </summary>
    public long Value
    {
        get => value;
        set
        {
            this.value = value;
            Rebase();
        }
    }

    private void Rebase() => (BaseValue, Since) = (value, DX.GetNowHiPerformanceCount());

    public void Start()
    {
        if (State == TimerState.Running) return;
        Rebase();
        State = TimerState.Running;
    }

    public void Stop()
    {
        Tick();
        if (State == TimerState.Running) State = TimerState.Stopped;
    }

    public void Reset()
    {
        value = Begin;
        State = TimerState.Stopped;
    }

    public void Tick()
    {
        if (State != TimerState.Running) return;
        var now = BaseValue + (DX.GetNowHiPerformanceCount() - Since) / Interval;
        var span = End - Begin + 1;
        if (Loop && span > 0 && now > End)
        {
            var wraps = (now - Begin) / span;
            value = now - wraps * span;
            BaseValue -= wraps * span;
            for (var i = 0; i < wraps; i++) Ended?.Invoke(this, EventArgs.Empty);
        }
        else if (now > End || now == End && !Loop)
        {
            value = End;
            State = TimerState.Finished;
            Ended?.Invoke(this, EventArgs.Empty);
        }
        else value = now;
    }
}
