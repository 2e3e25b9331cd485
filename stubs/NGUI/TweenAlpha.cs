// Stand-in for NGUI's TweenAlpha (NGUI is not served here): fades the alpha of its object's widget (else its panel)
// from 'from' to 'to'.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float value
    {
        get
        {
            UIWidget w = NGUITools.Find<UIWidget>(gameObject);
            if (w != null) return w.alpha;
            UIPanel p = NGUITools.Find<UIPanel>(gameObject);
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = NGUITools.Find<UIWidget>(gameObject);
            if (w != null)
            {
                w.alpha = value;
                return;
            }
            UIPanel p = NGUITools.Find<UIPanel>(gameObject);
            if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    // Fades the object from its current alpha to 'alpha' in 'duration' seconds (at once when 0).
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
