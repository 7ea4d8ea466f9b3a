// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition, TweenRotation, TweenColor): each runs
// in Update over the player loop's simulated time and sets the value it animates; a Once tween disables itself at the end.
using UnityEngine;

[BlankInScene(Enabled = false)]
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    [SerializeField] float mFactor;
    [SerializeField] int mDirection = 1;

    public void ResetToBeginning()
    {
        mFactor = mDirection < 0 ? 1 : 0;
        Sample(mFactor);
    }

    public void PlayForward()
    {
        mDirection = 1;
        enabled = true;
    }

    /// <summary>
    /// This stub has no start delay and no onFinished callbacks, unlike NGUI's UITweener, which
    /// waits out its delay and calls onFinished when a Once tween ends.
    /// </summary>
    void Update()
    {
        mFactor += duration > 0 ? Time.deltaTime / duration * mDirection : mDirection;
        if (style == Style.Loop && mFactor > 1) mFactor -= Mathf.Max(1f, (int)mFactor);
        else if (style == Style.PingPong && (mFactor > 1 || mFactor < 0))
        {
            mFactor = mFactor > 1 ? 2 - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        bool done = style == Style.Once && (mFactor >= 1 || mFactor <= 0);
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if (done) enabled = false;
    }

    protected abstract void Sample(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.mFactor = 0;
        tween.mDirection = 1;
        tween.enabled = true;
        return tween;
    }

    protected static T Finish<T>(T tween) where T : UITweener
    {
        if (tween.duration <= 0f)
        {
            tween.Sample(1f);
            tween.enabled = false;
        }
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        UIRect rect = go.GetComponent<UIRect>();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        return Finish(tween);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return Finish(tween);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return Finish(tween);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localEulerAngles = Vector3.Lerp(from, to, factor); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localEulerAngles;
        tween.to = rot.eulerAngles;
        return Finish(tween);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : Color.white;
        tween.to = color;
        return Finish(tween);
    }
}
