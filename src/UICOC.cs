using UnityEngine;

/// <summary>
/// UICenterOnChild that can also be told which child to centre: after a drag it springs the
/// draggable panel so that the child nearest the clip centre sits there, Recenter(index) springs
/// to the index-th child, and GetSelectIndex gives the position of the centred child.
/// </summary>
public class UICOC : MonoBehaviour
{
	/// <summary>Called when the spring has brought the child to the centre.</summary>
	public SpringPanel.OnFinished onFinished;

	private UIDraggablePanel mDrag;
	private GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	void OnDragFinished() { if (enabled) Recenter(); }

	/// <summary>Centres the active child nearest the clip centre.</summary>
	public void Recenter()
	{
		Recenter(-1);
	}

	/// <summary>Centres the child at this position among the children (-1: the nearest one).</summary>
	public void Recenter(int index)
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (mDrag == null) return;
		}
		mDrag.onDragFinished -= OnDragFinished;
		mDrag.onDragFinished += OnDragFinished;
		UIPanel panel = mDrag.GetComponent<UIPanel>();
		if (panel == null) return;
		Transform pt = panel.transform;
		Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);

		Transform target = null;
		if (index >= 0 && index < transform.childCount)
		{
			target = transform.GetChild(index);
		}
		else
		{
			float best = float.MaxValue;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform t = transform.GetChild(i);
				if (!t.gameObject.activeInHierarchy) continue;
				float d = (pt.InverseTransformPoint(t.position) - center).sqrMagnitude;
				if (d < best)
				{
					best = d;
					target = t;
				}
			}
		}
		mCenteredObject = target != null ? target.gameObject : null;
		if (target == null) return;
		Vector3 offset = pt.InverseTransformPoint(target.position) - center;
		offset.z = 0f;
		offset = Vector3.Scale(offset, mDrag.scale);
		SpringPanel.Begin(mDrag.gameObject, pt.localPosition - offset, 8f).onFinished = onFinished;
	}

	/// <summary>The position of the centred child among the children; -1 when none is centred.</summary>
	public int GetSelectIndex()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject == mCenteredObject) return i;
		}
		return -1;
	}
}
