/*
 * On Awake, multiplies the panel's clip width and height by the screen scale and keeps its centre.
 * For example, 400×300 at scale 1.5 becomes 600×450.
 */
using UnityEngine;

public class AutoFitScrollPanel : MonoBehaviour {

    void Awake()
    {
        UIPanel p = GetComponent<UIPanel>();
        Vector4 clipping = p.clipRange;

        p.clipRange = new Vector4(clipping.x, clipping.y, clipping.z*ScreenAutoManager.Instance.GetScale(), clipping.w * ScreenAutoManager.Instance.GetScale());
    }
}
