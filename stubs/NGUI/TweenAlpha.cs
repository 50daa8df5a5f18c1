// Stand-in of NGUI's TweenAlpha: changes the alpha of the widget (or else the panel) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get
        {
            UIWidget w = NGUITools.Existing<UIWidget>(gameObject);
            UIPanel p = NGUITools.Existing<UIPanel>(gameObject);
            return w != null ? w.alpha : p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = NGUITools.Existing<UIWidget>(gameObject);
            UIPanel p = NGUITools.Existing<UIPanel>(gameObject);
            if (w != null) w.alpha = value;
            else if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

    /// <summary>Changes go's alpha from its alpha to a over duration.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float a)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = a;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
