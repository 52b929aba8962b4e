// Stand-in for NGUI 2.x (Tasharen): tweens (UITweener, TweenColor) and the TypewriterEffect, which run
// over frames in Update with Time.deltaTime and then call their finish handlers, as NGUI's do.
using UnityEngine;

public abstract class UITweener : MonoBehaviour, IFrameWork
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay = 0f;

    /// <summary>Receives callWhenFinished (with this tween) when a Once tween ends.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1f;
    float mFactor;

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
            }
            return mAmountPerDelta;
        }
    }

    /// <summary>A Once tween works until it ends; looping tweens never end, so they do not hold the game up.</summary>
    bool IFrameWork.Working
    {
        get { return style == Style.Once; }
    }

    void Start()
    {
        Update();
    }

    void Update()
    {
        float delta = Time.deltaTime;
        float time = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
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
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float Pi2 = Mathf.PI * 2f;
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(val * Pi2) / Pi2;
                break;
            case Method.BounceIn:
                val = BounceLogic(val);
                break;
            case Method.BounceOut:
                val = 1f - BounceLogic(1f - val);
                break;
        }
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f)
        {
            return 7.5685f * val * val;
        }
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.90909f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    /// <summary>Plays the tween forward (from to to) or in reverse from where it is now.</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Starts a tween of type T on the object (added if missing), from its start, playing once.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>Tweens the colour of the widget on (or below) its object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    /// <summary>The colour of the tweened widget (black if there is none, as NGUI answers).</summary>
    public Color color
    {
        get
        {
            UIWidget widget = GetComponentInChildren<UIWidget>();
            return widget != null ? widget.color : Color.black;
        }
        set
        {
            UIWidget widget = GetComponentInChildren<UIWidget>();
            if (widget != null)
            {
                widget.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }

    /// <summary>NGUI's TweenColor.Begin: from the current colour to the given one.</summary>
    internal static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.color = color;
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Shows its label's text a character at a time (longer stops after . ! ? and line ends), then removes itself.</summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour, IFrameWork
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset;
    float mNextChar;
    bool mDone;

    /// <summary>Works until the whole text shows and the effect has removed itself.</summary>
    bool IFrameWork.Working
    {
        get { return !mDone; }
    }

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mText = mLabel.text;
        }
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                charsPerSecond = Mathf.Max(1, charsPerSecond);
                float wait = 1f / charsPerSecond;
                char c = mText[mOffset];
                if (c == '.' || c == '\n' || c == '!' || c == '?')
                {
                    wait *= 4f;
                }
                mNextChar = Time.time + wait;
                mLabel.text = mText.Substring(0, ++mOffset);
            }
        }
        else
        {
            mDone = true;
            Destroy(this);
        }
    }
}
