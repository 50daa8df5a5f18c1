// Stand-in of NGUI's TweenColor: changes the colour of the widget on its object from one colour to another.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    public Color color
    {
        get { return Widget() != null ? mWidget.color : Color.white; }
        set { if (Widget() != null) mWidget.color = value; }
    }

    UIWidget Widget()
    {
        if (mWidget == null) mWidget = NGUITools.Existing<UIWidget>(gameObject);
        return mWidget;
    }

    protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

    /// <summary>Changes go's widget colour from its colour to c over duration.</summary>
    public static TweenColor Begin(GameObject go, float duration, Color c)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = c;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
