// Stands in for NGUI 3.x: UITweener and the TweenAlpha, TweenPosition and TweenScale tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves a value from its start to its end over duration seconds (after delay), then
/// reports the end: a Once tween disables itself, runs onFinished and sends callWhenFinished to
/// eventReceiver. The receivers in src take no argument, so the message carries none.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    float factor;
    bool forward = true;
    bool started;
    float delayLeft;

    public void PlayForward() { forward = true; enabled = true; }
    public void PlayReverse() { forward = false; enabled = true; }

    public void ResetToBeginning()
    {
        started = false;
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    public void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started) { started = true; delayLeft = delay; }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
        }
        factor += duration > 0f ? (forward ? dt : -dt) / duration : (forward ? 1f : -1f);

        if (style == Style.Loop && (factor > 1f || factor < 0f))
            factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = Math.Clamp(factor > 1f ? 2f - factor : -factor, 0f, 1f);
            forward = !forward;
        }
        else if (style == Style.Once && (forward ? factor >= 1f : factor <= 0f))
        {
            factor = forward ? 1f : 0f;
            Sample(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished);
            return;
        }
        Sample(factor);
    }

    void Sample(float f)
    {
        if (method == Method.EaseOut) f = (float)Math.Sin(f * Math.PI / 2);
        else if (method == Method.EaseInOut) f = f - (float)(Math.Sin(2 * Math.PI * f) / (2 * Math.PI));
        OnUpdate(f);
    }

    /// <summary>Applies the value at eased factor f (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float f);

    /// <summary>Gets or adds T on go and restarts it as a fresh Once tween; the caller sets from/to.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.duration = duration;
        t.style = Style.Once;
        t.forward = true;
        t.started = false;
        t.factor = 0f;
        t.eventReceiver = null;
        t.callWhenFinished = null;
        t.enabled = true;
        return t;
    }

    /// <summary>A zero-length Begin lands on its end value at once and stays disabled.</summary>
    protected void EndIfInstant()
    {
        if (duration > 0f) return;
        factor = 1f;
        Sample(1f);
        enabled = false;
    }
}

/// <summary>Fades the alpha of the UIWidget or UIPanel on its object (its own value when it has none).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float ownAlpha = 1f;

    float Alpha
    {
        get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : ownAlpha; }
        set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; else ownAlpha = value; }
    }

    protected override void OnUpdate(float f) { Alpha = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        t.from = t.Alpha;
        t.to = alpha;
        t.EndIfInstant();
        return t;
    }
}

/// <summary>Moves transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = go.transform.localPosition;
        t.to = pos;
        t.EndIfInstant();
        return t;
    }
}

/// <summary>Scales transform.localScale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        t.EndIfInstant();
        return t;
    }
}
