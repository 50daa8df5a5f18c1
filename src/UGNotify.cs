using UnityEngine;

/// <summary>
/// Tutorial hotspot without an arrow (UGANotify is the one with an arrow). It reports one click to
/// Root with its type, then removes itself, so a later click on the same object ends no other step.
/// </summary>
public class UGNotify : MonoBehaviour
{
    public UGNotifyRoot Root;
    public int type;

    void OnClick()
    {
        if (Root != null)
        {
            Root.NotifyOnClick(gameObject, type);
            Root = null;
            Destroy(this);
        }
    }
}
