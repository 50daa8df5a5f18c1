// Stand-in of NGUI's UIScrollBar: holds a scroll position (0 to 1) and bar size, and reports changes.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    public OnScrollBarChange onChange;

    [SerializeField] float mScroll;
    [SerializeField] float mSize = 1f;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mScroll == v) return;
            mScroll = v;
            if (onChange != null) onChange(this);
        }
    }

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
