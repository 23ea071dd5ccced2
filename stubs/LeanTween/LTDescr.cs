// Stand-in for LeanTween's LTDescr: one running tween with its timing, easing and callbacks.
using System;
using UnityEngine;

public class LTDescr
{
    public readonly int id;
    internal readonly GameObject gameObject;
    internal bool done;
    internal bool useEstimatedTime;
    internal Action begin;
    internal Action<float> apply;
    internal Action<float> onUpdate;
    readonly float time;
    float passed;
    float delay;
    float overshoot = 1f;
    bool started;
    LeanTweenType easeType = LeanTweenType.linear;
    AnimationCurve curve;
    Action onStart;
    Action onComplete;

    internal LTDescr(int id, GameObject gameObject, float time)
    {
        this.id = id;
        this.gameObject = gameObject;
        this.time = time;
    }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { this.easeType = easeType; curve = null; return this; }
    public LTDescr setEase(AnimationCurve easeCurve) { curve = easeCurve; return this; }
    public LTDescr setOvershoot(float overshoot) { this.overshoot = overshoot; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { useEstimatedTime = useUnScaledTime; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    // Waits out the delay, then moves the ratio on by dt; the last step lands exactly on the end and completes.
    internal void Tick(float dt)
    {
        if (!started)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            started = true;
            dt = -delay;
            begin?.Invoke();
            onStart?.Invoke();
        }
        passed += dt;
        float ratio = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
        apply?.Invoke(curve != null ? curve.Evaluate(ratio) : Ease(ratio));
        if (ratio >= 1f && !done)
        {
            done = true;
            onComplete?.Invoke();
        }
    }

    float Ease(float t)
    {
        string name = easeType.ToString();
        // easeSpring and easeShake run linearly in this stub, whereas LeanTween springs past the
        // target and shakes around it.
        if (!name.StartsWith("ease") || easeType == LeanTweenType.easeSpring || easeType == LeanTweenType.easeShake)
        {
            return t;
        }
        bool inOut = name.StartsWith("easeInOut");
        bool easeIn = !inOut && name.StartsWith("easeIn");
        Func<float, float> f = EaseIn(name.Substring(inOut ? 9 : easeIn ? 6 : 7));
        if (easeIn)
        {
            return f(t);
        }
        if (!inOut)
        {
            return 1f - f(1f - t);
        }
        return t < 0.5f ? f(2f * t) / 2f : 1f - f(2f - 2f * t) / 2f;
    }

    // The "in" form of each easing family; "out" and "in-out" are mirrored from it.
    Func<float, float> EaseIn(string family)
    {
        float s = 1.70158f * overshoot;
        // Of these families only Expo is reached, because this stub's LeanTweenType lists far
        // fewer eases than LeanTween does.
        switch (family)
        {
            case "Quad": return t => t * t;
            case "Cubic": return t => t * t * t;
            case "Quart": return t => t * t * t * t;
            case "Quint": return t => t * t * t * t * t;
            case "Sine": return t => 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case "Expo": return t => t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case "Circ": return t => 1f - Mathf.Sqrt(1f - t * t);
            case "Back": return t => t * t * ((s + 1f) * t - s);
            case "Bounce": return t => 1f - BounceOut(1f - t);
            case "Elastic": return t => t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
            default: return t => t;
        }
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
        {
            return n * t * t;
        }
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
