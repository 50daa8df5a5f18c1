/*
 * Puts a paralysis buff (state 10) on a board soldier for a given number of seconds. Init
 * registers it on the soldier and starts the timer. When the timer ends, Destroy removes it and
 * returns the object to the pool. Update keeps the effect slightly below and in front of the
 * soldier model.
 */
using System.Collections;
using UnityEngine;

public class BossEffectParalysis : BaseBuff
{
	private SoldierItemModel mSoldier;

	private int mTime;

	public void Init(SoldierItemModel soldier, int time, int skillId)
	{
		state = 10;
		this.skillId = skillId;
		soldier.AddBossBuff(this);
		mSoldier = soldier;
		mTime = time;
		StartCoroutine(ParalysisOver());
	}

	private IEnumerator ParalysisOver()
	{
		yield return new WaitForSeconds(mTime);
		Destroy();
	}

	public override void Destroy()
	{
		if (mSoldier != null)
		{
			mSoldier.RemoveBossBuff(this);
		}
		StopCoroutine("ParalysisOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mSoldier != null && mSoldier.m_Model != null)
		{
			base.gameObject.transform.position = mSoldier.m_Model.transform.position + new Vector3(0f, -5f, -5f);
		}
	}
}
