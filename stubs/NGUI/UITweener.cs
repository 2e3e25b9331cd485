// Stand-in for NGUI's UITweener (NGUI is not served here): the base of the tweens. An enabled tween runs over the
// engine's frames: after 'delay' it moves its factor from 0 to 1 (or back, when played in reverse) in 'duration'
// seconds of unscaled time (ignoreTimeScale, the default) or game time, eases it by 'method' and applies it
// (Sample). Style Once stops at the end, disables the tween and runs onFinished (UITweener.current is the tween
// meanwhile); Loop starts over; PingPong turns round at each end.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    // The tween whose onFinished list is running.
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;
    // The frame the factor last moved in: it moves once a frame (Start and Update may both run in one frame).
    int mLastFrame = -1;

    // Factor change per second, signed by the direction (the duration may change between frames).
    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    protected virtual void Start() { DoUpdate(); }

    void Update() { DoUpdate(); }

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (Time.frameCount == mLastFrame) delta = 0f;
        mLastFrame = Time.frameCount;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += duration == 0f ? (amountPerDelta > 0f ? 1f : -1f) : amountPerDelta * Mathf.Min(delta, time - mStartTime);

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else Sample(mFactor, false);
    }

    void Finish()
    {
        if (current != null) return;
        current = this;
        try
        {
            EventDelegate.Execute(new List<EventDelegate>(onFinished));
        }
        finally
        {
            current = null;
        }
    }

    // Applies the state at 'factor' (0 = from, 1 = to), eased by 'method'.
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float pi2 = Mathf.PI * 2f;
        if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * pi2) / pi2;
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        DoUpdate();
    }

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    // Back to the start of the current direction (0 forward, 1 in reverse); the delay counts again.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    // Plays the other way from where it is.
    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void AddOnFinished(EventDelegate del)
    {
        if (del != null && !onFinished.Contains(del)) onFinished.Add(del);
    }

    // The object's tween of type T (made when it has none), restarted from 0 to play once forward in 'duration'.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.AddMissingComponent<T>(go);
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
