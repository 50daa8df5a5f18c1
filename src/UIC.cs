/*
 * Base node of a screen controller tree. Each UIC resolves its Parent from the transform
 * hierarchy, and SwitchUICTo on a parent exits the current child and enters the next one, keeping
 * the previous child in LastUIC.
 */
using UnityEngine;

public class UIC : MonoBehaviour
{
	public UIC Parent = null;

	public UIC LastUIC;

	public UIC CurrUIC;

	public virtual void Enter()
	{
		if (this.Parent == null)
		{
			this.Parent = base.transform.parent.GetComponent<UIC>();
		}
		base.gameObject.SetActive(true);
	}

	public virtual void Exit()
	{
		base.gameObject.SetActive(false);
	}

	protected virtual void OnEnter()
	{
	}

	protected virtual void OnExit()
	{
	}

	private void Start()
	{
		this.Parent = base.transform.parent.GetComponent<UIC>();
	}

	public void SwitchUICTo(UIC nextUIC)
	{
		if (nextUIC == null)
		{
			return;
		}
		if (this.CurrUIC != nextUIC)
		{
			this.LastUIC = this.CurrUIC;
			this.CurrUIC = nextUIC;
			if (this.LastUIC != null)
			{
				this.LastUIC.OnExit();
				this.LastUIC.Exit();
			}
			// The new screen receives the same LastUIC. Enter runs before OnEnter, so Parent is
			// set and the object is active when OnEnter executes.
			this.CurrUIC.LastUIC = this.LastUIC;
			this.CurrUIC.Enter();
			this.CurrUIC.OnEnter();
		}
		else
		{
			Debug.LogError("qqq");
		}
	}

	public virtual void NotifyOnClick(GameObject sender)
	{
	}

	public virtual void NotifyOnHover(GameObject sender)
	{
	}
}
