// Small replacement for NGUI: the tweens (UITweener with TweenAlpha, TweenColor, TweenScale, TweenPosition,
// TweenRotation) and UIPlayTween. A tween has a factor from 0 (from) to 1 (to); while it is enabled its Update
// moves the factor by Time.deltaTime / duration in its direction and writes the value to its widget or
// transform. A tween that reaches its end disables itself and runs its onFinished delegates (the game plays
// every tween Once).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
    }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // The tween whose onFinished delegates are running, else null.
    public static UITweener current;

    private float mFactor;
    private float mDirection = 1f;

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += mDirection * step;

        if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor);
            enabled = false;
            current = this;
            EventDelegate.Execute(onFinished);
            current = null;
            return;
        }
        Sample(mFactor);
    }

    // Writes the value at factor f (0 = from, 1 = to).
    protected abstract void Sample(float f);

    public void Play()
    {
        Play(true);
    }

    // Runs the tween towards "to" (forward) or back towards "from", going on from where it stands.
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

    // Puts the tween back at the start of its current direction and writes that value.
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.alpha = Mathf.Lerp(from, to, f);
        }
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = Color.Lerp(from, to, f);
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

// Turns through the euler angles between from and to (so more than half a turn is possible).
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}

// Plays every tween on its own object forward or back.
public class UIPlayTween : MonoBehaviour
{
    public void Play(bool forward)
    {
        foreach (UITweener t in GetComponents<UITweener>())
        {
            t.Play(forward);
        }
    }
}
