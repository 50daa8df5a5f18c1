/*
 * Puts a healing buff (state 12) on a boss. AddHp heals the boss once per second for ContinueTime
 * ticks, then calls Destroy. Each frame, Update keeps the effect 60 units above the boss.
 */
using System.Collections;
using UnityEngine;

public class BossEffectDarkSpring : BaseBuff
{
	private EnemyItemModel mBoss;

	private int mContinueTime;

	private float mAddHP;

	public void Init(EnemyItemModel enemy, EnemySkillData enemySkillData)
	{
		state = 12;
		skillId = int.Parse(enemySkillData.No);
		mBoss = enemy;
		mContinueTime = enemySkillData.ContinueTime;
		mAddHP = enemySkillData.HpAdd;
		mBoss.AddBaseBuff(this);
		StartCoroutine(AddHp());
	}

	private IEnumerator AddHp()
	{
		if (mBoss != null && mBoss.m_Model != null)
		{
			int max = mBoss.enemyItemvo.maxHp;
			// HpAdd is a fraction of max HP. For example, maxHp 1000 with HpAdd 0.005 heals 5 HP
			// per tick, and maxHp 100 gives floor(0.5) = 0, which is raised to 1.
			int addHp = Mathf.FloorToInt((float)max * mAddHP);
			if (addHp <= 0)
			{
				addHp = 1;
			}
			mBoss.changeHp(addHp);
			yield return new WaitForSeconds(1f);
			mContinueTime--;
			if (mContinueTime > 0)
			{
				// Each tick starts a fresh AddHp coroutine rather than looping, so the countdown
				// carries over through the shared mContinueTime field.
				StartCoroutine(AddHp());
			}
			else
			{
				Destroy();
			}
		}
		else
		{
			// If the boss model is already gone, the heal stops at once.
			Destroy();
		}
	}

	public override void Destroy()
	{
		if (mBoss != null)
		{
			mBoss.RemoveBaseBuff(this);
		}
		StopCoroutine("AddHp");
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mBoss != null && mBoss.m_Model != null)
		{
			base.gameObject.transform.position = mBoss.m_Model.transform.position + new Vector3(0f, 60f, -5f);
		}
	}
}
