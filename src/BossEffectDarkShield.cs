/*
 * Puts a shield buff (state 13) on a boss that absorbs a fixed number of attacks instead of
 * lasting for a time.
 */
using UnityEngine;

public class BossEffectDarkShield : BaseBuff
{
	private EnemyItemModel mBoss;

	/// <summary>
	/// This counts blocked attacks, not seconds.
	/// </summary>
	public int ContinueTime;

	private Soldier2D soldier2D;

	private float showTime;

	public void Init(EnemyItemModel enemy, EnemySkillData enemySkillData)
	{
		state = 13;
		skillId = int.Parse(enemySkillData.No);
		mBoss = enemy;
		ContinueTime = enemySkillData.ContinueTime;
		soldier2D = base.transform.GetChild(0).GetComponent<Soldier2D>();
		mBoss.AddBaseBuff(this);
	}

	/// <summary>
	/// Each blocked attack uses up one count. For example, with ContinueTime 3, the third call
	/// plays the break animation. When that animation completes, OnComplete calls Destroy.
	/// </summary>
	public void StopAttack()
	{
		// Once the count reaches zero, further calls do nothing, so the break animation and its
		// listener are set up only once.
		if (ContinueTime <= 0)
		{
			return;
		}
		if (mBoss != null && mBoss.m_Model != null && Time.realtimeSinceStartup - showTime > 0.3f)
		{
			HPManager.Instance.ShowGD(mBoss.m_Model.transform.position);
			showTime = Time.realtimeSinceStartup;
		}
		ContinueTime--;
		if (ContinueTime <= 0)
		{
			soldier2D.Play("skill");
			soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnComplete);
		}
	}

	private void OnComplete(object sender, ClientEventArgs cea)
	{
		soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnComplete);
		Destroy();
	}

	public override void Destroy()
	{
		// The buff is taken off the boss only while the boss model still exists.
		if (mBoss != null && mBoss.m_Model != null)
		{
			mBoss.RemoveBaseBuff(this);
		}
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mBoss != null && mBoss.m_Model != null)
		{
			base.gameObject.transform.position = mBoss.m_Model.transform.position + new Vector3(0f, 40f, -5f);
		}
		else if (base.gameObject.activeSelf)
		{
			ObjectPool.Instance.AddPool(base.gameObject);
		}
	}
}
