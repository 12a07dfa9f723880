// Stand-in for the NGUI library: the tweens (UITweener, TweenAlpha, TweenPosition, TweenScale),
// UIPlayTween and SpringPosition. Nothing moves over time: a played tween takes its end value at once
// and, in its next Update, disables itself and runs its onFinished delegates (so handlers added right
// after Play or Begin still run). A tween rests until played, as a window prefab's tweens usually do.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Abstract in NGUI; here a placeholder prefab can make one when asked for it.</summary>
public class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    bool forward = true;
    float factor;

    protected UITweener()
    {
        enabled = false;
    }

    /// <summary>How far along the tween is, 0 to 1; setting it applies the value there.</summary>
    public float tweenFactor
    {
        get { return factor; }
        set
        {
            factor = Mathf.Clamp01(value);
            OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
        }
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        tweenFactor = forward ? 1f : 0f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Toggle()
    {
        Play(factor <= 0f);
    }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
    }

    void Update()
    {
        tweenFactor = forward ? 1f : 0f;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    /// <summary>Applies the value at that point of the tween (0 from, 1 to).</summary>
    protected virtual void OnUpdate(float factor) { }

    /// <summary>The object's tween of that type, made ready to play anew.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.AddMissingComponent<T>();
        comp.duration = duration;
        comp.delay = 0f;
        comp.onFinished.Clear();
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float own = 1f;

    /// <summary>The alpha of the object's widget or panel (on a placeholder a widget is made).</summary>
    float Value
    {
        get
        {
            UIRect rect = NGUITools.Existing<UIRect>(gameObject) ?? gameObject.GetComponent<UIWidget>();
            return rect != null ? rect.alpha : own;
        }
        set
        {
            own = value;
            UIRect rect = NGUITools.Existing<UIRect>(gameObject) ?? gameObject.GetComponent<UIWidget>();
            if (rect != null)
                rect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor)
    {
        Value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.Value;
        comp.to = alpha;
        comp.Play(true);
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.Play(true);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.Play(true);
        return comp;
    }
}

/// <summary>Plays the tweens on its own object, when clicked or asked.</summary>
public class UIPlayTween : MonoBehaviour
{
    void OnClick()
    {
        if (enabled)
            Play(true);
    }

    public void Play(bool forward)
    {
        foreach (UITweener tween in GetComponents<UITweener>())
            tween.Play(forward);
    }
}

/// <summary>Springs an object to a local position: here it is there at once.</summary>
public class SpringPosition : MonoBehaviour
{
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.AddMissingComponent<SpringPosition>();
        go.transform.localPosition = pos;
        return sp;
    }
}
