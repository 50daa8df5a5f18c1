/*
 * Makes a boss swell up and raise its attack. Grow runs a five-step scale pulse. After the pulse,
 * OnScaleComplete adds attack to the boss.
 */
using UnityEngine;

public class BossEffectGrow : MonoBehaviour
{
	private int mStep;

	private float mHpAdd;

	private float mAttackAdd;

	private EnemyItemModel mBoss;

	private string mSound;

	private string mSkillId;

	private int index;

	public void Grow(EnemyItemModel enemyItem, float attackAdd, float hpAdd, string sound1, string skillId)
	{
		// A boss can grow at most twice per activation, because OnEnable resets the step count to
		// zero.
		if (mStep >= 2)
		{
			return;
		}
		mBoss = enemyItem;
		mAttackAdd = attackAdd;
		mHpAdd = hpAdd;
		mSound = sound1;
		mSkillId = skillId;
		mStep++;
		index = 0;
		if (mBoss != null && mBoss.m_Model != null)
		{
			HPManager.Instance.ShowFKZD(mBoss.m_Model.transform.position);
		}
		StartGrow();
	}

	private void StartGrow()
	{
		Vector3 localScale = base.gameObject.transform.localScale;
		float value = 0f;
		float time = 0f;
		// The steps alternate between +4% and −1% scale, each lasting 0.15 s, and the sound plays
		// on the first step only. The net result is 1.04³ × 0.99² ≈ 1.10, so each Grow enlarges
		// the boss by about 10%.
		if (index == 0)
		{
			value = 0.04f;
			time = 0.15f;
			FightSoundManager.Instance.PlaySound(mSound);
		}
		if (index == 1)
		{
			value = -0.01f;
			time = 0.15f;
		}
		if (index == 2)
		{
			value = 0.04f;
			time = 0.15f;
		}
		if (index == 3)
		{
			value = -0.01f;
			time = 0.15f;
		}
		if (index == 4)
		{
			value = 0.04f;
			time = 0.15f;
		}
		// The z scale is forced to 1. Only x and y grow.
		Vector3 scale = new Vector3(localScale.x * (1f + value), localScale.y * (1f + value), 1f);
		iTween.ScaleTo(base.gameObject, iTween.Hash("time", time, "scale", scale, "oncompletetarget", base.gameObject, "oncomplete", "OnScaleComplete", "easeType", iTween.EaseType.easeInOutCirc));
	}

	private void OnScaleComplete()
	{
		if (index >= 4)
		{
			index = 0;
			// The attack bonus is AttackAdd times the boss's base attack. It is tagged with the
			// skill id so it can be told apart from other bonuses.
			mBoss.enemyPro.addAttackFun(mAttackAdd * (float)mBoss.enemyItemvo.attack, -1, "enemy_" + mSkillId);
		}
		else
		{
			index++;
			StartGrow();
		}
	}

	private void OnEnable()
	{
		mStep = 0;
	}
}
