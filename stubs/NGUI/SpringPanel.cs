// Stand-in of NGUI's SpringPanel: eases a panel's local position to a target over frames (its clip area stays put), then stops.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    float mLastTime;

    void OnEnable()
    {
        mLastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Like NGUI, the spring runs on real time, so a paused game still scrolls.
        float now = Time.realtimeSinceStartup;
        float delta = now - mLastTime;
        mLastTime = now;

        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * delta));
        bool done = (after - target).magnitude < 0.01f;
        if (done) after = target;
        Shift(after - before);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    /// <summary>Moves the panel by offset, keeping its clip area where it was.</summary>
    void Shift(Vector3 offset)
    {
        transform.localPosition += offset;
        UIPanel panel = NGUITools.Existing<UIPanel>(gameObject);
        if (panel != null)
        {
            Vector4 clip = panel.clipRange;
            clip.x -= offset.x;
            clip.y -= offset.y;
            panel.clipRange = clip;
        }
        UIDraggablePanel drag = NGUITools.Existing<UIDraggablePanel>(gameObject);
        if (drag != null) drag.UpdateScrollbars();
    }

    /// <summary>Starts (or retargets) the spring of the object towards the local position pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.Existing<SpringPanel>(go);
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        if (!sp.enabled) sp.enabled = true;
        else sp.mLastTime = Time.realtimeSinceStartup;
        return sp;
    }
}
