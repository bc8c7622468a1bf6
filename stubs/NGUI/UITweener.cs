// Stand-in for NGUI's tweens: UITweener (duration, delay, easing, Once/PingPong, the finished
// callback), TweenAlpha, TweenScale and EventDelegate.Callback. They advance in Update with the
// engine's clock. Written from the game's calls; it is not NGUI's code.
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, BackOut }
    public enum Style { Once, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    EventDelegate.Callback onFinished;

    float phase;      // 0..1 (Once) or 0..2 (PingPong, the second half running back)
    float delayLeft;
    bool begun;

    /// <summary>Where the tween stands, 0 at from and 1 at to (before easing).</summary>
    public float tweenFactor
    {
        get { return phase > 1f ? 2f - phase : phase; }
        set { phase = Mathf.Clamp01(value); Sample(phase); }
    }

    /// <summary>Replaces the finished callbacks with this one.</summary>
    public void SetOnFinished(EventDelegate.Callback del) { onFinished = del; }

    /// <summary>Starts over from the beginning, delay included.</summary>
    protected void Restart()
    {
        phase = 0f;
        begun = false;
        enabled = true;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (!begun) { begun = true; delayLeft = delay; }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
            delayLeft = 0f;
        }
        phase += duration > 0f ? dt / duration : 1f;
        switch (style)
        {
            case Style.Once:
                if (phase < 1f) { Sample(phase); return; }
                phase = 1f;
                Sample(1f);
                enabled = false;
                if (onFinished != null) onFinished();
                return;
            default:
                phase %= 2f;
                Sample(tweenFactor);
                return;
        }
    }

    void Sample(float factor) { OnUpdate(Ease(method, factor)); }

    /// <summary>Sets the target to the value at the eased factor (which may leave 0..1, as BackOut does).</summary>
    protected abstract void OnUpdate(float factor);

    /// <summary>BackOut is DOTween's OutBack curve.</summary>
    static float Ease(Method m, float t)
    {
        return m == Method.BackOut ? DG.Tweening.Tween.Curve(DG.Tweening.Ease.OutBack, t) : t;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>The alpha of the widget on the object; with none, of the widgets under it.</summary>
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIWidget[] under = GetComponentsInChildren<UIWidget>(true);
            return under.Length > 0 ? under[0].alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            foreach (UIWidget u in GetComponentsInChildren<UIWidget>(true)) u.alpha = value;
        }
    }

    protected override void OnUpdate(float factor) { value = from + (to - from) * factor; }

    /// <summary>Tweens the object's alpha from its current value to alpha, after the delay.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha tw = go.GetComponent<TweenAlpha>();
        if (tw == null) tw = go.AddComponent<TweenAlpha>();
        tw.from = tw.value;
        tw.to = alpha;
        tw.duration = duration;
        tw.delay = delay;
        tw.Restart();
        return tw;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor) { value = from + (to - from) * factor; }

    /// <summary>Tweens the object's local scale from its current value to scale.</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = go.GetComponent<TweenScale>();
        if (tw == null) tw = go.AddComponent<TweenScale>();
        tw.from = tw.value;
        tw.to = scale;
        tw.duration = duration;
        tw.delay = 0f;
        tw.Restart();
        return tw;
    }
}
