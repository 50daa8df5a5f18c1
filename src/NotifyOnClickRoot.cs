using UnityEngine;

/// <summary>
/// Base of a screen that tells its buttons apart by name. Each clickable child carries a
/// NotifyOnClick component, which reports the child's NGUI click here.
/// </summary>
public class NotifyOnClickRoot : MonoBehaviour
{
	public virtual void NotifyOnClick(GameObject sender)
	{
	}

	public virtual void NotifyOnHover(GameObject sender)
	{
	}
}
