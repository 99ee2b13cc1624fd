// Stand-in for LeanTween's LTDescr: one tween, advanced by the LeanTween updater over game time.
using System;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float passed;
    internal bool started;
    internal bool done;
    internal bool pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    // init reads the start values on the tween's first frame; apply sets the eased ratio 0..1.
    internal Action init;
    internal Action<float> apply;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    /// <summary>
    /// Goes to the end value and back forever.
    /// </summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    internal void Update(float dt)
    {
        if (!started)
        {
            started = true;
            if (init != null)
                init();
        }

        passed += dt;
        float ratio;
        if (pingPong)
        {
            float t = time > 0f ? passed % (2f * time) / time : 0f;
            ratio = t <= 1f ? t : 2f - t;
        }
        else
        {
            ratio = time > 0f ? Math.Min(passed / time, 1f) : 1f;
        }
        apply(Ease(ease, ratio));

        if (!pingPong && ratio >= 1f)
            done = true;
    }

    static float Ease(LeanTweenType ease, float r)
    {
        switch (ease)
        {
            case LeanTweenType.easeInQuad:
                return r * r;
            case LeanTweenType.easeOutQuad:
                return -r * (r - 2f);
            case LeanTweenType.easeInOutQuad:
                return r < 0.5f ? 2f * r * r : -1f + (4f - 2f * r) * r;
            case LeanTweenType.easeOutSine:
                return MathF.Sin(r * MathF.PI / 2f);
            case LeanTweenType.easeInOutSine:
                return -0.5f * (MathF.Cos(MathF.PI * r) - 1f);
            case LeanTweenType.easeOutBounce:
                if (r < 1f / 2.75f)
                    return 7.5625f * r * r;
                if (r < 2f / 2.75f)
                {
                    r -= 1.5f / 2.75f;
                    return 7.5625f * r * r + 0.75f;
                }
                if (r < 2.5f / 2.75f)
                {
                    r -= 2.25f / 2.75f;
                    return 7.5625f * r * r + 0.9375f;
                }
                r -= 2.625f / 2.75f;
                return 7.5625f * r * r + 0.984375f;
            // Ease types not listed above run linearly in this stub, while LeanTween has a curve
            // for each.
            default:
                return r;
        }
    }
}
