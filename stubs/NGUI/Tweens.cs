// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition): nothing animates here, so
// PlayForward jumps to `to` and ResetToBeginning goes back to `from`; nothing is drawn, so TweenAlpha
// has no alpha to set.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    protected abstract void Sample(bool atEnd);
    public void PlayForward() { enabled = true; Sample(true); }
    public void ResetToBeginning() => Sample(false);
}

public class TweenAlpha : UITweener
{
    protected override void Sample(bool atEnd) { }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(bool atEnd) => transform.localPosition = atEnd ? to : from;
}
