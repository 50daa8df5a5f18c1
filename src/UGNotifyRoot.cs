using UnityEngine;

/// <summary>
/// Base of a tutorial: receives the clicks that its UGNotify / UGANotify hotspots report, each with
/// the step (type) the hotspot was tagged with.
/// </summary>
public class UGNotifyRoot : MonoBehaviour
{
    public virtual void NotifyOnClick(GameObject sender, int type)
    {
    }
}
