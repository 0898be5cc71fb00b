// Replaces the engine library Amaoto: easings from a start value to an end value over a duration in µs, and their sequences.
namespace Amaoto.Animation;

public abstract class Animator(int from, int to, int duration)
{
    public Counter Counter { get; } = new(0, duration);
    public int EndPoint => to;

    public void Start() => Counter.Start();
    public void Stop() => Counter.Stop();
    public void Reset() => Counter.Reset();
    public void Tick() => Counter.Tick();
    public bool IsFinished() => Counter.State == TimerState.Finished;

    public abstract double GetAnimation();

    /// <summary>
    /// from + (to - from) * ease(t), t being the elapsed share of the duration (0 to 1).
    /// </summary>
    protected double Ease(Func<double, double> ease) => from + (to - from) * ease(duration <= 0 ? 1 : Math.Min(1, (double)Counter.Value / duration));
}

public class Linear(int from, int to, int duration) : Animator(from, to, duration)
{
    public override double GetAnimation() => Ease(t => t);
}

public class EaseIn(int from, int to, int duration) : Animator(from, to, duration)
{
    public override double GetAnimation() => Ease(t => t * t * t);
}

public class EaseOut(int from, int to, int duration) : Animator(from, to, duration)
{
    public override double GetAnimation() => Ease(t => 1 - Math.Pow(1 - t, 3));
}

public class EaseInBack(int from, int to, int duration) : Animator(from, to, duration)
{
    public override double GetAnimation() => Ease(t => 2.70158 * t * t * t - 1.70158 * t * t);
}

public class EaseOutBack(int from, int to, int duration) : Animator(from, to, duration)
{
    public override double GetAnimation() => Ease(t => 1 + 2.70158 * Math.Pow(t - 1, 3) + 1.70158 * Math.Pow(t - 1, 2));
}

/// <summary>
/// Holds value for duration.
/// </summary>
public class Blank(int value, int duration) : Animator(value, value, duration)
{
    public override double GetAnimation() => Ease(_ => 0);
}

/// <summary>
/// Plays its animators one after another; Update ticks the current one and moves on when it ends.
/// </summary>
public class Sequencer
{
    private readonly List<Animator> Animators = [];
    private int Index;
    private bool Running;

    public Sequencer AddAnimator(Animator animator)
    {
        Animators.Add(animator);
        return this;
    }

    public Animator GetCurrentAnimator() => Animators[Index];

    public void Start()
    {
        Running = true;
        GetCurrentAnimator().Start();
    }

    public void Stop()
    {
        Running = false;
        GetCurrentAnimator().Stop();
    }

    public void Reset()
    {
        Running = false;
        Animators.ForEach(a => a.Reset());
        Index = 0;
    }

    public void Update()
    {
        if (!Running) return;
        GetCurrentAnimator().Tick();
        while (GetCurrentAnimator().IsFinished() && Index < Animators.Count - 1)
        {
            Index++;
            GetCurrentAnimator().Start();
            GetCurrentAnimator().Tick();
        }
        Running = !IsFinished();
    }

    public bool IsFinished() => Index == Animators.Count - 1 && GetCurrentAnimator().IsFinished();

    public double GetAnimation() => GetCurrentAnimator().GetAnimation();
}
