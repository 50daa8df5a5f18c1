// Stand-in of NGUI's UIPanel: holds the clipping rectangle (centre x, y, width, height; zero size = no clipping) and alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] float mAlpha = 1f;

    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
