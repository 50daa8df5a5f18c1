using UnityEngine;

/// <summary>
/// Put on a clickable child (one with a collider): forwards the child's NGUI OnClick to the
/// nearest NotifyOnClickRoot above it, as UICNotifyObject does for a UIC.
/// </summary>
public class NotifyOnClick : MonoBehaviour
{
	public NotifyOnClickRoot Root;

	void Start()
	{
		if (Root == null)
		{
			Root = FindRoot(transform);
		}
	}

	/// <summary>
	/// Walks up from this object, itself included, to the nearest NotifyOnClickRoot. Returns null
	/// at the top.
	/// </summary>
	NotifyOnClickRoot FindRoot(Transform trans)
	{
		NotifyOnClickRoot root = trans.GetComponent<NotifyOnClickRoot>();
		if (root != null)
		{
			return root;
		}
		if (trans.parent == null)
		{
			return null;
		}
		return FindRoot(trans.parent);
	}

	void OnClick()
	{
		// Looked up again on click when Start found no root, e.g. for a child added after Start.
		if (Root == null)
		{
			Root = FindRoot(transform);
		}
		if (Root != null)
		{
			Root.NotifyOnClick(gameObject);
		}
	}
}
