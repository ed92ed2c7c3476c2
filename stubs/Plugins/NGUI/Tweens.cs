// Headless stand-in for the NGUI UI asset: tweens, UIButtonTween and the AnimationOrTween enums.
using System;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse, OnDoubleClick, OnSelect }
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
    public enum EnableCondition { DoNothing = 0, EnableThenPlay, IgnoreDisabledState }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public class IgnoreTimeScale : MonoBehaviour
{
    bool mTimeStarted;
    float mLastTime;
    float mTimeDelta;

    protected virtual void OnEnable() { mTimeStarted = false; }

    // Unscaled seconds since the previous call (0 on the first call after enabling), at most 1.
    protected float UpdateRealTimeDelta()
    {
        float now = (float)Time.realtimeSinceStartup;
        mTimeDelta = mTimeStarted ? Math.Clamp(now - mLastTime, 0f, 1f) : 0f;
        mTimeStarted = true;
        mLastTime = now;
        return mTimeDelta;
    }
}

public abstract class UITweener : IgnoreTimeScale
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public OnFinished onFinished;
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mDelayLeft;
    float mDuration;
    float mAmountPerDelta = 1f;
    float mFactor;

    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                float sign = mAmountPerDelta < 0f ? -1f : 1f;
                mAmountPerDelta = sign * (duration > 0f ? 1f / duration : 1000f);
            }
            return mAmountPerDelta;
        }
    }

    public AnimationOrTween.Direction direction
    {
        get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    protected void Start() { Update(); }

    protected void Update()
    {
        float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= MathF.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - MathF.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= MathF.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Math.Clamp(mFactor, 0f, 1f);
            Sample(mFactor, true);
            enabled = false;
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Math.Clamp(factor, 0f, 1f);
        switch (method)
        {
            case Method.EaseIn: val = 1f - MathF.Cos(val * MathF.PI * 0.5f); break;
            case Method.EaseOut: val = MathF.Sin(val * MathF.PI * 0.5f); break;
            case Method.EaseInOut: val = val - MathF.Sin(val * MathF.PI * 2f) / (MathF.PI * 2f); break;
            case Method.BounceIn: val = 1f - Bounce(1f - val); break;
            case Method.BounceOut: val = Bounce(val); break;
        }
        OnUpdate(val, isFinished);
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Math.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
    }

    public void Reset()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Math.Abs(amountPerDelta);
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Math.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from.x, from.y, from.z), Quaternion.Euler(to.x, to.y, to.z), factor);
    }
}

// Colour and alpha go to the UIWidget or UIPanel on the object, else its renderer's material,
// else the first UIWidget below it.
internal static class TweenColourTarget
{
    public static Color Get(Component c)
    {
        UIWidget w = c.GetComponent<UIWidget>();
        if (w != null) return w.color;
        UIPanel p = c.GetComponent<UIPanel>();
        if (p != null) return new Color(1f, 1f, 1f, p.alpha);
        Renderer r = c.GetComponent<Renderer>();
        if (r != null && r.material != null) return r.material.color;
        w = c.GetComponentInChildren<UIWidget>();
        return w != null ? w.color : Color.white;
    }

    public static void Set(Component c, Color value)
    {
        UIWidget w = c.GetComponent<UIWidget>();
        if (w != null) { w.color = value; return; }
        UIPanel p = c.GetComponent<UIPanel>();
        if (p != null) { p.alpha = value.a; return; }
        Renderer r = c.GetComponent<Renderer>();
        if (r != null && r.material != null) { r.material.color = value; return; }
        w = c.GetComponentInChildren<UIWidget>();
        if (w != null) w.color = value;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get { return TweenColourTarget.Get(this).a; }
        set { Color c = TweenColourTarget.Get(this); c.a = value; TweenColourTarget.Set(this, c); }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = from * (1f - factor) + to * factor; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color color { get { return TweenColourTarget.Get(this); } set { TweenColourTarget.Set(this, value); } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float k = 1f - factor;
        color = new Color(from.r * k + to.r * factor, from.g * k + to.g * factor, from.b * k + to.b * factor, from.a * k + to.a * factor);
    }
}

public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public bool resetOnPlay = false;
    public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
    public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
    public bool includeChildren = false;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public UITweener.OnFinished onFinished;

    UITweener[] mTweens;

    void Start() { if (tweenTarget == null) tweenTarget = gameObject; }

    void OnClick()
    {
        if (enabled && trigger == AnimationOrTween.Trigger.OnClick) Play(true);
    }

    /// <summary>
    /// No OnHover handler exists in this stub, so the OnHover, OnHoverTrue and OnHoverFalse
    /// triggers never play a tween, whereas NGUI's UIButtonTween also plays on hover.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (trigger == AnimationOrTween.Trigger.OnPress ||
            (trigger == AnimationOrTween.Trigger.OnPressTrue && isPressed) ||
            (trigger == AnimationOrTween.Trigger.OnPressFalse && !isPressed))
            Play(isPressed);
    }

    void OnActivate(bool isActive)
    {
        if (!enabled) return;
        if (trigger == AnimationOrTween.Trigger.OnActivate ||
            (trigger == AnimationOrTween.Trigger.OnActivateTrue && isActive) ||
            (trigger == AnimationOrTween.Trigger.OnActivateFalse && !isActive))
            Play(isActive);
    }

    void Update()
    {
        if (disableWhenFinished == AnimationOrTween.DisableCondition.DoNotDisable || mTweens == null) return;
        bool finished = true;
        bool properDirection = true;
        foreach (UITweener tw in mTweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (tw.enabled) { finished = false; break; }
            if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
        }
        if (finished)
        {
            if (properDirection) NGUITools.SetActive(tweenTarget, false);
            mTweens = null;
        }
    }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }

        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        if (mTweens.Length == 0)
        {
            if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable) NGUITools.SetActive(tweenTarget, false);
            return;
        }

        if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;
        foreach (UITweener tw in mTweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (!NGUITools.GetActive(go)) NGUITools.SetActive(go, true);
            if (playDirection == AnimationOrTween.Direction.Toggle) tw.Toggle();
            else tw.Play(forward);
            if (resetOnPlay) tw.Reset();
            tw.onFinished = onFinished;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                tw.eventReceiver = eventReceiver;
                tw.callWhenFinished = callWhenFinished;
            }
        }
    }
}
