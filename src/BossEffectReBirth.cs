/*
 * Makes a defeated boss come back to life. ReBirth hides the boss model, gives it a temporary
 * boosted and full HP pool, and blocks attacks on it for the wait time. After that time, the
 * effect shakes and plays its animation. On completion, OnEffectComplete brings the boss back with
 * its original max HP at full and shows the model again. The pooled object is the effect's parent,
 * not the effect itself.
 */
using System.Collections;
using UnityEngine;

public class BossEffectReBirth : BaseBuff
{
	private EnemyItemModel mBoss;

	private int mOldMaxHp;

	private int mTime;

	private float mHpAdd;

	private string mSound;

	private int mShakeType;

	public void ReBirth(EnemyItemModel emenyItem, int time, float hpAdd, string sound1)
	{
		state = 4;
		mBoss = emenyItem;
		mTime = time;
		mHpAdd = hpAdd;
		mOldMaxHp = emenyItem.enemyItemvo.maxHp;
		mSound = sound1;
		mShakeType = 0;
		mShakeType = 0;
		base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		emenyItem.AddBaseBuff(this);
		mBoss.m_Model.transform.Find("enemyModel").gameObject.SetActive(value: false);
		// The temporary max is old max × (1 + hpAdd). For example, 1000 with hpAdd 0.5 gives 1500.
		// The original max is saved first so it can be put back later.
		emenyItem.enemyItemvo.maxHp = Mathf.FloorToInt((float)emenyItem.enemyItemvo.maxHp * (1f + mHpAdd));
		emenyItem.enemyItemvo.hp = emenyItem.enemyItemvo.maxHp;
		emenyItem.UpdateHpBarValue(emenyItem.enemyItemvo.hp, emenyItem.enemyItemvo.maxHp);
		emenyItem.unAttack(mTime);
		// For enemyType 2, the top boss HP bar is also shown and reset to the new max.
		if (emenyItem.enemyItemvo.enemyType == 2)
		{
			TopHpInfoManager.Instance.SetBossShow(isShow: true);
			BossHPControl.Instance.InitBoss(emenyItem.enemyItemvo.maxHp);
		}
		StartCoroutine(ReBirth());
	}

	private IEnumerator ReBirth()
	{
		yield return new WaitForSeconds(mTime);
		FightSoundManager.Instance.PlaySound(mSound);
		StartCoroutine(Shake());
	}

	private IEnumerator Shake()
	{
		// The loop runs eleven steps, 0.05 s apart, cycling the rotation through 30°, 0°, −30° and
		// 0°. It then resets to 0° before the animation plays.
		for (int index = 10; index >= 0; index--)
		{
			yield return new WaitForSeconds(0.05f);
			switch (mShakeType)
			{
			case 0:
				mShakeType = 1;
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
				break;
			case 1:
				mShakeType = 2;
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				break;
			case 2:
				mShakeType = 3;
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -30f);
				break;
			case 3:
				mShakeType = 0;
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				break;
			}
		}
		mShakeType = 0;
		base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		Soldier2D component = base.gameObject.GetComponent<Soldier2D>();
		component.Play("skill");
		component.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete);
	}

	private void OnEffectComplete(object sender, ClientEventArgs ca)
	{
		(sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete);
		// If the boss model is missing or inactive when the animation ends, nothing is restored.
		if (mBoss.m_Model != null && mBoss.m_Model.activeSelf)
		{
			mBoss.mdieStatus = 0;
			int hp = mBoss.enemyItemvo.hp;
			mBoss.enemyItemvo.maxHp = mOldMaxHp;
			mBoss.enemyItemvo.hp = mOldMaxHp;
			mBoss.UpdateHpBarValue(mOldMaxHp, mOldMaxHp);
			if (mBoss.enemyItemvo.enemyType == 2)
			{
				TopHpInfoManager.Instance.SetBossShow(isShow: true);
				BossHPControl.Instance.InitBoss(mBoss.enemyItemvo.maxHp);
			}
			// The amount passed to AddStealHp is the original max minus the HP the boss had at
			// that moment. For example, 1000 − 300 = 700.
			int hp2 = mBoss.enemyItemvo.hp - hp;
			mBoss.AddStealHp(hp2);
			mBoss.m_Model.transform.Find("enemyModel").gameObject.SetActive(value: true);
			// This clears the parent of the effect's parent object, because that parent object is
			// what Destroy returns to the pool.
			base.gameObject.transform.parent.parent = null;
			mBoss.RemoveBaseBuff(this);
			Destroy();
		}
	}

	public override void Destroy()
	{
		base.Destroy();
		ObjectPool.Instance.AddPool(base.gameObject.transform.parent.gameObject);
	}
}
