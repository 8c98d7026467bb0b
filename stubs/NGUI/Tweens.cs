// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha).
// Nothing is animated: a tween jumps to its end. PlayForward sets its target to `to`,
// PlayReverse to `from`, ResetToBeginning to `from`; a played tween then calls the callback
// given to SetOnFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    EventDelegate.Callback mOnFinished;

    public float duration = 1f;

    public void PlayForward()
    {
        Sample(true);
        Finished();
    }

    public void PlayReverse()
    {
        Sample(false);
        Finished();
    }

    public void ResetToBeginning()
    {
        Sample(false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        mOnFinished = del;
    }

    void Finished()
    {
        if (mOnFinished != null)
        {
            mOnFinished();
        }
    }

    // Puts the target at the tween's end (`to`) or its start (`from`).
    protected abstract void Sample(bool atEnd);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(bool atEnd)
    {
        transform.localPosition = atEnd ? to : from;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(bool atEnd)
    {
        transform.localScale = atEnd ? to : from;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(bool atEnd)
    {
        transform.localRotation = Quaternion.Euler(atEnd ? to : from);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(bool atEnd)
    {
        UIWidget widget = GetComponent<UIWidget>();
        Color c = widget.color;
        c.a = atEnd ? to : from;
        widget.color = c;
    }
}
