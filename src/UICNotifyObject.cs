/*
 * Forwards clicks to the nearest UIC, searching this object itself and then its parents, and
 * caches the result in Root.
 */
using UnityEngine;

public class UICNotifyObject : MonoBehaviour
{

	public UIC Root;

	void Start()
	{
		if (Root == null)
		{
			Root = FindController(transform);
		}
	}

	UIC FindController(Transform trans)
	{
		UIC uic = null;
		uic = trans.GetComponent<UIC>();
		if (uic != null)
		{
			return uic;
		}
		if (trans.parent == null)
		{
			return null;
		}
		return FindController(trans.parent);
	}

	void OnClick()
	{
		if (Root == null)
		{
			Root = FindController(transform);
		}
		if (Root != null)
		{
			Root.NotifyOnClick(gameObject);
		}
	}

	/// <summary>
	/// Needed after reparenting, because Root is otherwise kept once found.
	/// </summary>
	public void ReFindRoot()
	{
		Root = FindController(transform);
	}
}
