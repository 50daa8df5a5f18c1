/*
 * Runs a timed effect on a single board column. Init records the column, adds itself to the shared
 * EnemySpecialSkill list, where the column can be read through Col, and starts a timer. After
 * ContinueTime seconds, Destroy takes it out of that list and returns its object to the pool.
 */
using System.Collections;
using UnityEngine;

public class BossEffectColSand : BaseBossSkill
{
	private int mCol;

	private int mTime;

	public int Col => mCol;

	public void Init(int col, EnemySkillData enemySkillData)
	{
		mCol = col;
		// No must parse as an integer, or Init throws before the effect is registered.
		skillId = int.Parse(enemySkillData.No);
		mTime = enemySkillData.ContinueTime;
		InitiativeEnemySkill._Instance.EnemySpecialSkill.Add(this);
		StartCoroutine(ColSandOver());
	}

	private IEnumerator ColSandOver()
	{
		yield return new WaitForSeconds(mTime);
		Destroy();
	}

	public override void Destroy()
	{
		if (InitiativeEnemySkill._Instance.EnemySpecialSkill.Contains(this))
		{
			InitiativeEnemySkill._Instance.EnemySpecialSkill.Remove(this);
		}
		StopCoroutine("ColSandOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}
}
