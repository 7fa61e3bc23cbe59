// Stand-in for the LeanTween tween library: a small working replacement with the calls that the
// game's scripts make. Each tween interpolates over the engine's frames in scaled time, lands its
// last update exactly on the end value, then runs its onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(float from, float to, float time)
    {
        return Add(new LTDescr(time, () => new Vector3(from, 0, 0), new Vector3(to, 0, 0), null));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(time, () => gameObject.transform.localScale, to, v => gameObject.transform.localScale = v));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(time, () => gameObject.transform.position, to, v => gameObject.transform.position = v));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(time, () => gameObject.transform.localPosition, to, v => gameObject.transform.localPosition = v));
    }

    static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Advances every tween by the frame's scaled time; called by the engine's frame loop.</summary>
    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.Advance(Time.deltaTime))
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}

public class LTDescr
{
    readonly float time;
    readonly Func<Vector3> start;
    readonly Vector3 to;
    readonly Action<Vector3> apply;
    Vector3 from;
    bool started;
    float delay, elapsed;
    Func<float, float> ease = ratio => ratio;
    Action<float> onUpdate;
    internal Action onComplete;

    internal LTDescr(float time, Func<Vector3> start, Vector3 to, Action<Vector3> apply)
    {
        this.time = time;
        this.start = start;
        this.to = to;
        this.apply = apply;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEaseInBounce()
    {
        ease = ratio => 1 - EaseOutBounce(1 - ratio);
        return this;
    }

    static float EaseOutBounce(float t)
    {
        if (t < 1 / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Moves the tween on by dt; true once it has reached its end value.</summary>
    internal bool Advance(float dt)
    {
        elapsed += dt;
        if (elapsed < delay)
        {
            return false;
        }
        if (!started)
        {
            from = start();
            started = true;
        }
        float ratio = Math.Min(1, (elapsed - delay) / time);
        Vector3 value = ratio >= 1 ? to : from + (to - from) * ease(ratio);
        apply?.Invoke(value);
        onUpdate?.Invoke(value.x);
        return ratio >= 1;
    }
}
