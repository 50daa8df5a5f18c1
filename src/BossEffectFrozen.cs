/*
 * Puts a freeze buff (state 3) on a board soldier for a given number of seconds. Init registers it
 * on the soldier and starts the timer. When the timer ends, Destroy removes it and returns the
 * object to the pool. Update keeps the effect just in front of the soldier model.
 */
using System.Collections;
using UnityEngine;

public class BossEffectFrozen : BaseBuff
{
	private SoldierItemModel mSoldier;

	private int mTime;

	public void Init(SoldierItemModel soldier, int time, int skillId)
	{
		mSoldier = soldier;
		mTime = time;
		state = 3;
		this.skillId = skillId;
		soldier.AddBossBuff(this);
		StartCoroutine(FrozenOver());
	}

	private IEnumerator FrozenOver()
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
		StopCoroutine("FrozenOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mSoldier != null && mSoldier.m_Model != null)
		{
			base.gameObject.transform.position = mSoldier.m_Model.transform.position + new Vector3(0f, 0f, -5f);
		}
	}
}
