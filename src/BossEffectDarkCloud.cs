/*
 * Covers a patch of board tiles with a cloud for a fixed time. Init turns the skill's Range
 * offsets into a list of "row_col" keys around a centre tile and adds itself to the shared
 * EnemySpecialSkill list, where the keys can be read through Tiles. When the time is up, it plays
 * the cloud's closing animation. When that animation completes, it removes itself and returns to
 * the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEffectDarkCloud : BaseBossSkill
{
	private List<string> mList;

	private int mTime;

	private Soldier2D soldier2D;

	public List<string> Tiles => mList;

	public void Init(int row, int col, EnemySkillData enemySkillData)
	{
		mList = new List<string>();
		skillId = int.Parse(enemySkillData.No);
		mTime = enemySkillData.ContinueTime;
		// Range holds entries split by ';', and each entry is "rowOffset,colOffset".
		string range = enemySkillData.Range;
		string[] array = range.Split(';');
		soldier2D = base.transform.GetChild(0).GetComponent<Soldier2D>();
		// The centre tile is always added, with no bounds check.
		mList.Add(row + "_" + col);
		for (int i = 0; i < array.Length; i++)
		{
			string text = array[i];
			string[] array2 = text.Split(',');
			int num = row + int.Parse(array2[0]);
			int num2 = col + int.Parse(array2[1]);
			// Only tiles inside rows 0–3 and columns 0–6 are kept. For example, at row 3, col 0
			// with Range "1,0;0,-1", both offsets fall off the board, so Tiles holds only "3_0".
			if (num >= 0 && num <= 3 && num2 >= 0 && num2 <= 6)
			{
				mList.Add(num + "_" + num2);
			}
		}
		InitiativeEnemySkill._Instance.EnemySpecialSkill.Add(this);
		StartCoroutine(DarkCloudOver());
	}

	private IEnumerator DarkCloudOver()
	{
		yield return new WaitForSeconds(mTime);
		soldier2D.Play("skill");
		// Destroy waits for the animation's complete event, so the tiles stay covered until the
		// animation ends.
		soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnComplete);
	}

	private void OnComplete(object sender, ClientEventArgs cea)
	{
		soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnComplete);
		Destroy();
	}

	public override void Destroy()
	{
		if (InitiativeEnemySkill._Instance.EnemySpecialSkill.Contains(this))
		{
			InitiativeEnemySkill._Instance.EnemySpecialSkill.Remove(this);
		}
		StopCoroutine("DarkCloudOver");
		ObjectPool.Instance.AddPool(base.gameObject);
	}
}
