/*
 * Puts a timed buff (state 14) on a boss that hurts the hero who attacks it. Init registers the
 * buff on the boss and starts a timer of ContinueTime seconds, and Destroy ends it. Each frame,
 * Update keeps the effect 60 units above the boss model.
 */
using System.Collections;
using UnityEngine;

public class BossEffectDarkMi : BaseBuff
{
	private EnemyItemModel mBoss;

	private int mContinueTime;

	private float mAttackMul;

	private float showTime;

	public void Init(EnemyItemModel enemy, EnemySkillData enemySkillData)
	{
		state = 14;
		skillId = int.Parse(enemySkillData.No);
		mBoss = enemy;
		mContinueTime = enemySkillData.ContinueTime;
		mAttackMul = enemySkillData.AttackMul;
		mBoss.AddBaseBuff(this);
		StartCoroutine(DarkMiOver());
	}

	public void Rebound(int attack, int heroId)
	{
		// The reflect marker is shown at most once every 0.3 real-time seconds, so rapid hits do
		// not stack pop-ups. Damage is still applied on every call.
		if (mBoss != null && mBoss.m_Model != null && Time.realtimeSinceStartup - showTime > 0.3f)
		{
			HPManager.Instance.ShowFS(mBoss.m_Model.transform.position);
			showTime = Time.realtimeSinceStartup;
		}
		// For example, an attack of 250 with AttackMul 0.4 removes 100 HP from that hero.
		int num = Mathf.FloorToInt((float)attack * mAttackMul);
		FightDataService.Instance.ChangeHPByHeroNo(heroId, 0 - num);
	}

	private IEnumerator DarkMiOver()
	{
		yield return new WaitForSeconds(mContinueTime);
		Destroy();
	}

	public override void Destroy()
	{
		if (mBoss != null)
		{
			mBoss.RemoveBaseBuff(this);
		}
		StopCoroutine("DarkMiOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mBoss != null && mBoss.m_Model != null)
		{
			base.gameObject.transform.position = mBoss.m_Model.transform.position + new Vector3(0f, 60f, -5f);
		}
		else if (base.gameObject.activeSelf)
		{
			// If the boss model is gone, the object goes back to the pool directly, without
			// removing the buff from the boss.
			ObjectPool.Instance.AddPool(base.gameObject);
		}
	}
}
