/*
 * Runs a timed effect on a pair of board columns. Init stores the two columns as one key, such as
 * "2_5" for columns 2 and 5, and adds itself to the shared EnemySpecialSkill list, where the
 * column pair can be read through Cols. It then starts a timer. After ContinueTime seconds,
 * Destroy takes it out of that list and returns its object to the pool.
 */
using System.Collections;
using UnityEngine;

public class BossEffectColFrozen : BaseBossSkill
{
	private string cols;

	private int mTime;

	public string Cols => cols;

	public void Init(int col1, int col2, EnemySkillData enemySkillData)
	{
		cols = col1 + "_" + col2;
		// The skill number comes from the No text of the skill data, so that text must parse as an
		// integer or Init throws.
		skillId = int.Parse(enemySkillData.No);
		mTime = enemySkillData.ContinueTime;
		InitiativeEnemySkill._Instance.EnemySpecialSkill.Add(this);
		StartCoroutine(ColFrozenOver());
	}

	private IEnumerator ColFrozenOver()
	{
		yield return new WaitForSeconds(mTime);
		Destroy();
	}

	public override void Destroy()
	{
		// The Contains check lets Destroy run a second time without failing once the entry is
		// already gone.
		if (InitiativeEnemySkill._Instance.EnemySpecialSkill.Contains(this))
		{
			InitiativeEnemySkill._Instance.EnemySpecialSkill.Remove(this);
		}
		StopCoroutine("ColFrozenOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}
}
