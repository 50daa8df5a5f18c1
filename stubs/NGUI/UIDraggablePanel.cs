// Stand-in of NGUI's UIDraggablePanel: drags a clipped panel's contents, keeps them within the clip area and syncs scroll bars.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    /// <summary>Axes a drag moves along (0 = fixed).</summary>
    public Vector3 scale = Vector3.one;
    public bool restrictWithinPanel = true;
    [HideInInspector] public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;

    bool mIgnoreBars;

    UIPanel panel { get { return NGUITools.Existing<UIPanel>(gameObject); } }

    void Start()
    {
        if (horizontalScrollBar != null) horizontalScrollBar.onChange += OnScrollBar;
        if (verticalScrollBar != null) verticalScrollBar.onChange += OnScrollBar;
        UpdateScrollbars();
    }

    /// <summary>Bounds of the widgets below the panel, in the panel's space (a widget's size is its local scale).</summary>
    public Bounds bounds
    {
        get
        {
            Bounds b = new Bounds(Vector3.zero, Vector3.zero);
            bool any = false;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector3 p = transform.InverseTransformPoint(w.transform.position);
                Vector3 s = w.transform.localScale;
                int pv = (int)w.pivot;
                Vector3 min = new Vector3(p.x - s.x * (pv % 3) * 0.5f, p.y + s.y * (pv / 3) * 0.5f - s.y, p.z);
                if (!any) b = new Bounds(min, Vector3.zero);
                b.Encapsulate(min);
                b.Encapsulate(min + new Vector3(s.x, s.y, 0f));
                any = true;
            }
            return b;
        }
    }

    /// <summary>Moves the contents by relative (local units); the clip area stays where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector4 clip = p.clipRange;
            clip.x -= relative.x;
            clip.y -= relative.y;
            p.clipRange = clip;
        }
        UpdateScrollbars();
    }

    /// <summary>A press stops a running spring; the release pulls the contents back inside and reports the drag finished.</summary>
    public void Press(bool pressed)
    {
        StopSpring();
        if (!pressed)
        {
            if (restrictWithinPanel) RestrictWithinBounds(false);
            if (onDragFinished != null) onDragFinished();
        }
    }

    public void Drag(Vector2 delta)
    {
        StopSpring();
        MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale));
    }

    void StopSpring()
    {
        SpringPanel sp = NGUITools.Existing<SpringPanel>(gameObject);
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Offset that brings the contents inside the clip area (a smaller content keeps to the left and top).</summary>
    Vector3 ConstrainOffset()
    {
        UIPanel p = panel;
        if (p == null || p.clipRange.z <= 0f || p.clipRange.w <= 0f) return Vector3.zero;
        Vector4 c = p.clipRange;
        Bounds b = bounds;
        float x = Fit(b.min.x, b.max.x, c.x - c.z * 0.5f, c.x + c.z * 0.5f, true);
        float y = Fit(b.min.y, b.max.y, c.y - c.w * 0.5f, c.y + c.w * 0.5f, false);
        return new Vector3(scale.x != 0f ? x : 0f, scale.y != 0f ? y : 0f, 0f);
    }

    static float Fit(float min, float max, float cmin, float cmax, bool keepMin)
    {
        if (max - min <= cmax - cmin) return keepMin ? cmin - min : cmax - max;
        if (min > cmin) return cmin - min;
        if (max < cmax) return cmax - max;
        return 0f;
    }

    /// <summary>Brings the contents back inside the clip area, at once or by a spring; false if they were inside.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 offset = ConstrainOffset();
        if (offset.magnitude <= 0.001f) return false;
        if (instant) MoveRelative(offset);
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    /// <summary>Puts the contents at the start: their top-left corner at the clip area's.</summary>
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    /// <summary>Scrolls to the fraction x (0 left, 1 right) and y (0 top, 1 bottom) of the scrollable range; the bars always follow.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        StopSpring();
        UIPanel p = panel;
        if (p == null || p.clipRange.z <= 0f || p.clipRange.w <= 0f) return;
        Vector4 c = p.clipRange;
        Bounds b = bounds;
        float cminX = c.x - c.z * 0.5f, cmaxY = c.y + c.w * 0.5f;
        float ox = (cminX - x * Mathf.Max(0f, b.size.x - c.z)) - b.min.x;
        float oy = (cmaxY + y * Mathf.Max(0f, b.size.y - c.w)) - b.max.y;
        MoveRelative(new Vector3(scale.x != 0f ? ox : 0f, scale.y != 0f ? oy : 0f, 0f));
    }

    /// <summary>Sets the scroll bars from where the contents are.</summary>
    public void UpdateScrollbars()
    {
        UIPanel p = panel;
        if (mIgnoreBars || p == null || p.clipRange.z <= 0f || p.clipRange.w <= 0f) return;
        Vector4 c = p.clipRange;
        Bounds b = bounds;
        mIgnoreBars = true;
        if (horizontalScrollBar != null)
        {
            float range = b.size.x - c.z;
            horizontalScrollBar.barSize = b.size.x > 0f ? Mathf.Clamp01(c.z / b.size.x) : 1f;
            horizontalScrollBar.scrollValue = range > 0f ? (c.x - c.z * 0.5f - b.min.x) / range : 0f;
        }
        if (verticalScrollBar != null)
        {
            float range = b.size.y - c.w;
            verticalScrollBar.barSize = b.size.y > 0f ? Mathf.Clamp01(c.w / b.size.y) : 1f;
            verticalScrollBar.scrollValue = range > 0f ? (b.max.y - c.y - c.w * 0.5f) / range : 0f;
        }
        mIgnoreBars = false;
    }

    void OnScrollBar(UIScrollBar sb)
    {
        if (mIgnoreBars) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.scrollValue : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.scrollValue : 0f;
        mIgnoreBars = true;
        SetDragAmount(x, y, false);
        mIgnoreBars = false;
    }
}
