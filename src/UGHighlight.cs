using UnityEngine;

/// <summary>
/// Tutorial highlight. DoShowAt lifts its object out of its place onto a layer above the tutorial's
/// dim mask (the given parent, at local z, same world x/y); Undo puts it back where it was and
/// removes the component.
/// </summary>
public class UGHighlight : MonoBehaviour
{
    private Transform mOldParent;
    private Vector3 mOldPosition;
    private bool mRefresh;
    private Collider mCollider;
    private bool mColliderWasOn;

    public void DoShowAt(Transform parent, float z)
    {
        mOldParent = transform.parent;
        mOldPosition = transform.localPosition;
        transform.parent = parent;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
    }

    /// <summary>
    /// needRefresh: the object's NGUI widgets are told that their parent changed, so they are drawn
    /// by the panel they moved to (and again by the old one after Undo).
    /// </summary>
    public void DoShowAt(Transform parent, float z, bool needRefresh)
    {
        DoShowAt(parent, z);
        mRefresh = needRefresh;
        Refresh();
    }

    /// <summary>
    /// colliderType 0 leaves the object's collider as it is, 1 switches it off while shown (to be
    /// seen, not clicked), 2 switches it on.
    /// </summary>
    public void DoShowAt(Transform parent, float z, int colliderType)
    {
        DoShowAt(parent, z);
        mCollider = GetComponent<Collider>();
        if (colliderType != 0 && mCollider != null)
        {
            mColliderWasOn = mCollider.enabled;
            mCollider.enabled = colliderType == 2;
        }
        else
        {
            mCollider = null;
        }
    }

    public void Undo()
    {
        transform.parent = mOldParent;
        transform.localPosition = mOldPosition;
        Refresh();
        if (mCollider != null)
        {
            mCollider.enabled = mColliderWasOn;
        }
        Destroy(this);
    }

    private void Refresh()
    {
        if (mRefresh)
        {
            // What NGUITools.MarkParentAsChanged sends to the widgets below.
            BroadcastMessage("CheckParent", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
