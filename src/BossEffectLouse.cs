/*
 * Puts a spreading bomb (state 7) on a board soldier. After a randomised delay, it plays a blast
 * animation. When the blast completes, it damages that soldier's hero, then spreads a fresh copy
 * to qualifying neighbour soldiers through LouseFun. Update keeps the effect just in front of the
 * soldier.
 */
using System.Collections;
using UnityEngine;

public class BossEffectLouse : BaseBuff
{
	private SoldierItemModel mSoldier;

	private int mTime;

	private string mTile;

	private string mRoundTile;

	private Soldier2D mSoldier2D;

	private int mHurtHp;

	private string mPath;

	private string mSound;

	public string mEnemyId;

	private int mFrame1;

	public void Init(SoldierItemModel soldier, int time, string tile, string roundTile, int hp, string path, string sound1, string enemyId, int frame1, int skillId)
	{
		state = 7;
		this.skillId = skillId;
		soldier.AddBossBuff(this);
		mSoldier = soldier;
		mTime = time;
		mTile = tile;
		mRoundTile = roundTile;
		mHurtHp = hp;
		mPath = path;
		mSound = sound1;
		mEnemyId = enemyId;
		mFrame1 = frame1;
		mSoldier2D = base.gameObject.transform.GetChild(0).GetComponent<Soldier2D>();
		if (mSoldier != null && mSoldier.m_Model != null)
		{
			HPManager.Instance.ShowZD(mSoldier.m_Model.transform.position);
		}
		StartCoroutine(Blast());
	}

	private IEnumerator Blast()
	{
		// Random.Range with integer bounds excludes the maximum, so the offset is −2 to 1. For
		// example, mTime 5 waits 3 to 6 seconds.
		int ranTime = Random.Range(-2, 2);
		yield return new WaitForSeconds(mTime + ranTime);
		PlayBlast();
	}

	private void PlayBlast()
	{
		FightSoundManager.Instance.PlaySound(mSound);
		mSoldier2D.Play("skill");
		// The damage and the spread wait for the blast animation's complete event.
		mSoldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete);
	}

	private void OnEffectComplete(object sender, ClientEventArgs ca)
	{
		(sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete);
		FightDataService.Instance.ChangeHPByHeroNo(mSoldier.GetsoldierItemInfoVo.heroID, -mHurtHp);
		// mTile is "row_col". Each mRoundTile entry is split by ',' into "a_b". The first number
		// is added to the column and the second to the row. For example, tile "1_2" with entry
		// "1_0" targets "1_3".
		int num = int.Parse(mTile.Split('_')[0]);
		int num2 = int.Parse(mTile.Split('_')[1]);
		string[] array = mRoundTile.Split(',');
		foreach (string text in array)
		{
			string[] array2 = text.Split('_');
			int num3 = int.Parse(array2[0]);
			int num4 = int.Parse(array2[1]);
			// Targets outside rows 0–3 or columns 0–6, or outside the current objArray sizes, are
			// skipped.
			if (num + num4 < 0 || num + num4 > 3 || num2 + num3 < 0 || num2 + num3 > 6 || num + num4 >= DDPLogic.s_Instance.objArray.Count || num2 + num3 >= DDPLogic.s_Instance.objArray[num + num4].Count)
			{
				continue;
			}
			SoldierItemModel soldierItemModel = DDPLogic.s_Instance.objArray[num + num4][num2 + num3];
			// The spread only reaches a soldier that passes every listed state check and still
			// accepts a buff.
			if (soldierItemModel != null && !soldierItemModel.IsInCancalArray && soldierItemModel.soldierStatus && soldierItemModel.soldierIsCanMove && soldierItemModel._ballColor != 0 && soldierItemModel.checkIs && soldierItemModel.MoveIs && soldierItemModel.FillMapIs && soldierItemModel.CanAddBuff())
			{
				// The new copy gets the same duration, pattern, damage and assets, so it can
				// spread again from its own tile.
				InitiativeEnemySkill._Instance.LouseFun(soldierItemModel, mTime, num + num4 + "_" + (num2 + num3), mRoundTile, mHurtHp, mPath, mSound, mEnemyId, mFrame1, skillId);
			}
		}
		Destroy();
	}

	public override void Destroy()
	{
		if (mSoldier != null)
		{
			mSoldier.RemoveBossBuff(this);
		}
		StopCoroutine("Blast");
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mSoldier != null && mSoldier.m_Model != null)
		{
			base.gameObject.transform.position = new Vector3(mSoldier.m_Model.transform.position.x, mSoldier.m_Model.transform.position.y, mSoldier.m_Model.transform.position.z - 1f);
		}
	}
}
