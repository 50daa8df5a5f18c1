/*
 * Freezes a hero slot for ContinueTime seconds. While frozen, that hero can neither gain energy
 * nor trigger its skill. Init turns both blocks on and adds itself to the shared EnemySpecialSkill
 * list. When the timer ends, Destroy turns both blocks off again, removes itself from the list and
 * returns to the pool.
 */
using System.Collections;
using UnityEngine;

public class BossEffectHeroFrozen : BaseBossSkill
{
	private int mIndex;

	private int mTime;

	public int Index => mIndex;

	public void Init(int index, EnemySkillData enemySkillData)
	{
		mIndex = index;
		skillId = int.Parse(enemySkillData.No);
		mTime = enemySkillData.ContinueTime;
		FightDataService.Instance.SetHeroDisablePlusEnergy(index, isDis: true);
		FightDataService.Instance.SetHeroDisableTriggerSkill(index, isDis: true);
		InitiativeEnemySkill._Instance.EnemySpecialSkill.Add(this);
		StartCoroutine(HeroFrozenOver());
	}

	private IEnumerator HeroFrozenOver()
	{
		yield return new WaitForSeconds(mTime);
		Destroy();
	}

	public override void Destroy()
	{
		// Both blocks are lifted on every Destroy, including an early one, so a hero is not left
		// disabled.
		FightDataService.Instance.SetHeroDisablePlusEnergy(mIndex, isDis: false);
		FightDataService.Instance.SetHeroDisableTriggerSkill(mIndex, isDis: false);
		if (InitiativeEnemySkill._Instance.EnemySpecialSkill.Contains(this))
		{
			InitiativeEnemySkill._Instance.EnemySpecialSkill.Remove(this);
		}
		StopCoroutine("HeroFrozenOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}
}
