// Stand-in of NGUI's UICenterOnChild: after a drag, springs the draggable panel so the child nearest the clip centre sits there.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    /// <summary>Called when the spring has brought the child to the centre.</summary>
    public SpringPanel.OnFinished onFinished;

    UIDraggablePanel mDrag;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void OnEnable() { Recenter(); }

    void OnDragFinished() { if (enabled) Recenter(); }

    /// <summary>Finds the active child nearest the clip centre and springs the panel to centre it.</summary>
    public void Recenter()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (mDrag == null) return;
        }
        mDrag.onDragFinished -= OnDragFinished;
        mDrag.onDragFinished += OnDragFinished;
        UIPanel panel = NGUITools.Existing<UIPanel>(mDrag.gameObject);
        if (panel == null) return;
        Transform pt = panel.transform;
        Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);

        float best = float.MaxValue;
        Transform closest = null;
        Vector3 offset = Vector3.zero;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            Vector3 d = pt.InverseTransformPoint(t.position) - center;
            d.z = 0f;
            if (d.sqrMagnitude < best)
            {
                best = d.sqrMagnitude;
                closest = t;
                offset = d;
            }
        }
        mCenteredObject = closest != null ? closest.gameObject : null;
        if (closest == null) return;
        offset = Vector3.Scale(offset, mDrag.scale);
        SpringPanel.Begin(mDrag.gameObject, pt.localPosition - offset, 8f).onFinished = onFinished;
    }
}
