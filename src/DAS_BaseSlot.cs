using UnityEngine;

/// <summary>
/// A drag-and-swap slot (on an object with a BoxCollider, so it gets NGUI's press, drag and click):
/// it holds one item (mItem, a child shown at the slot). A click reports the slot (mOnClickEvent).
/// Dragging moves the item with the pointer; on release the item lands on the nearest slot of the
/// same kind among this slot's siblings: the two slots swap their items and both report the change
/// (mItemChanged). Released nearest its own slot, the item goes back.
/// </summary>
public class DAS_BaseSlot : MonoBehaviour
{
	public delegate void ItemChangedDelegate();
	public delegate void OnClickEventDelegate(DAS_BaseSlot slot);

	public Transform mItem;
	public ItemChangedDelegate mItemChanged;
	public OnClickEventDelegate mOnClickEvent;

	private bool mDragged;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			mDragged = false;
		}
		else if (mDragged)
		{
			mDragged = false;
			Drop();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (mItem != null)
		{
			mDragged = true;
			mItem.localPosition += new Vector3(delta.x, delta.y, 0f);
		}
	}

	void OnClick()
	{
		if (!mDragged && mOnClickEvent != null)
		{
			mOnClickEvent(this);
		}
	}

	private void Drop()
	{
		DAS_BaseSlot target = this;
		float best = Vector3.Distance(mItem.position, transform.position);
		foreach (DAS_BaseSlot slot in transform.parent.GetComponentsInChildren<DAS_BaseSlot>())
		{
			float distance = Vector3.Distance(mItem.position, slot.transform.position);
			if (slot.transform.parent == transform.parent && slot.GetType() == GetType() && distance < best)
			{
				best = distance;
				target = slot;
			}
		}
		Transform other = target.mItem;
		target.Hold(mItem);
		if (target != this)
		{
			Hold(other);
			if (target.mItemChanged != null)
			{
				target.mItemChanged();
			}
			if (mItemChanged != null)
			{
				mItemChanged();
			}
		}
	}

	/// <summary>Takes the item (null: none) and puts it at the slot.</summary>
	private void Hold(Transform item)
	{
		mItem = item;
		if (item != null)
		{
			item.parent = transform;
			item.localPosition = Vector3.zero;
		}
	}
}
