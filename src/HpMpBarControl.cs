/*
 * Holds an HP and an MP bar; End stops both, clears living and parks the object at (100,100,100).
 */
using UnityEngine;

public class HpMpBarControl : MonoBehaviour
{
	public HpBar m_HpBar;

	public HpBar m_MpBar;

	public bool living;

	public bool rec;

	public void End()
	{
		m_HpBar.End();
		m_MpBar.End();
		living = false;
		base.transform.position = new Vector3(100f, 100f, 100f);
	}

	private void OnDestroy()
	{
		m_HpBar = null;
		m_MpBar = null;
	}
}
