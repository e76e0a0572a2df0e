// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenScale, TweenRotation, TweenAlpha,
// TweenFill and TweenTransform. A tween is a component that, while enabled, moves its value from
// `from` to `to` in its Update, by Time.deltaTime: it waits `delay` seconds the first time it runs (and
// again after ResetToBeginning or Begin), then takes `duration` seconds. Style.Once stops at the end
// (at `to` played forward, at `from` played in reverse), switches itself off and runs onFinished;
// Style.Loop starts over, Style.PingPong turns back. A tween enabled on an object plays forward when
// the object runs, as NGUI's do; the scripts also start them with Play, PlayForward, PlayReverse and
// UITweener.Begin<T>.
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

    // Stands in for Unity's AnimationCurve, which the engine stand-in does not have: the scripts only
    // copy a tween's curve to another tween. Tweens here always run at an even pace.
    public sealed class AnimationCurve
    {
    }

    private const float Epsilon = 0.0001f;

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mBegun;
    private float mWait;
    private float mFactor;
    private float mDirection = 1f;

    // Adds the tween to the object, or takes the one there, and starts it forward from its beginning:
    // Style.Once, no onFinished, the given duration and delay.
    public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mBegun = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.delay = delay;
        comp.style = Style.Once;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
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

    // Back to where the current direction starts (from, or to when reversed); the delay counts again.
    public void ResetToBeginning()
    {
        mBegun = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    // Sets the tweened value for a factor from 0 (from) to 1 (to).
    protected abstract void OnUpdate(float factor, bool isFinished);

    private void Update()
    {
        float dt = Time.deltaTime;
        if (!mBegun)
        {
            mBegun = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > Epsilon)
            {
                return;
            }
            dt = Mathf.Max(0f, -mWait);
            mWait = 0f;
        }

        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
            OnUpdate(mFactor, false);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = Mathf.Max(0f, 2f - mFactor);
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = Mathf.Min(1f, -mFactor);
                mDirection = -mDirection;
            }
            OnUpdate(mFactor, false);
        }
        else if (mDirection > 0f ? mFactor >= 1f - Epsilon : mFactor <= Epsilon)
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            OnUpdate(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(mFactor, false);
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

// Euler angles, turned through in a straight line (0 to -360 is a whole turn).
public class TweenRotation : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}

// The alpha of the object's widget or panel (or else the first one below it).
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
        if (rect != null)
        {
            rect.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

// The fill amount of the object's sprite or texture.
public class TweenFill : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIBasicSprite sprite = GetComponent<UIBasicSprite>();
        if (sprite != null)
        {
            sprite.fillAmount = Mathf.Lerp(from, to, factor);
        }
    }
}

// Moves, turns and scales the object from one marker object's transform to another's; with no `from`
// it starts from where the object was when the tween first ran.
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    private bool mHasStart;
    private Vector3 mStartPosition;
    private Vector3 mStartEuler;
    private Vector3 mStartScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
        {
            return;
        }
        if (from == null && !mHasStart)
        {
            mHasStart = true;
            mStartPosition = transform.position;
            mStartEuler = transform.localEulerAngles;
            mStartScale = transform.localScale;
        }
        Vector3 position = from != null ? from.position : mStartPosition;
        Vector3 euler = from != null ? from.localEulerAngles : mStartEuler;
        Vector3 scale = from != null ? from.localScale : mStartScale;
        transform.position = Vector3.Lerp(position, to.position, factor);
        transform.localEulerAngles = Vector3.Lerp(euler, to.localEulerAngles, factor);
        transform.localScale = Vector3.Lerp(scale, to.localScale, factor);
    }
}
