/*
 * Puts a buff (state 15) on a boss that scales its distancetime and skillTime by AttackMul for
 * ContinueTime seconds. Destroy restores the saved values.
 */
using System.Collections;
using UnityEngine;

public class BossEffectHotGas : BaseBuff
{
	private EnemyItemModel mBoss;

	private float mAttackMul;

	private float mOldChangeTime;

	private float mOldSkillTime;

	private int mContinueTime;

	public void Init(EnemyItemModel enemy, EnemySkillData enemySkillData)
	{
		state = 15;
		skillId = int.Parse(enemySkillData.No);
		mBoss = enemy;
		mAttackMul = enemySkillData.AttackMul;
		mContinueTime = enemySkillData.ContinueTime;
		// The original timings are saved before they are scaled, because Destroy writes these
		// saved values back.
		mOldChangeTime = (float)mBoss.enemyItemvo.distancetime;
		mOldSkillTime = (float)mBoss.enemyItemvo.skillTime;
		mBoss.AddBaseBuff(this);
		// For example, a distancetime of 4 with AttackMul 0.5 becomes 2 for the duration of the
		// buff.
		mBoss.enemyItemvo.distancetime = mOldChangeTime * mAttackMul;
		mBoss.enemyItemvo.skillTime = mOldSkillTime * mAttackMul;
		// MpChange is called after the timing fields change, both here and in Destroy.
		mBoss.MpChange();
		if (mBoss != null && mBoss.m_Model != null)
		{
			HPManager.Instance.ShowSX(mBoss.m_Model.transform.position);
		}
		StartCoroutine(HotGasOver());
	}

	private IEnumerator HotGasOver()
	{
		yield return new WaitForSeconds(mContinueTime);
		Destroy();
	}

	public override void Destroy()
	{
		if (mBoss != null)
		{
			mBoss.enemyItemvo.distancetime = mOldChangeTime;
			mBoss.enemyItemvo.skillTime = mOldSkillTime;
			mBoss.MpChange();
			mBoss.RemoveBaseBuff(this);
		}
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mBoss != null && mBoss.m_Model != null)
		{
			int num = 50;
			if (mBoss.enemyItemvo.enemyType == 2)
			{
				// For enemyType 2, the effect sits 80 units above the model instead of 50.
				num = 80;
			}
			base.gameObject.transform.position = mBoss.m_Model.transform.position + new Vector3(0f, num, -5f);
		}
		else if (base.gameObject.activeSelf)
		{
			ObjectPool.Instance.AddPool(base.gameObject);
		}
	}
}
