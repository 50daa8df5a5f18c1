/*
 * Drains HP from a hero to heal a boss. The buff (state 6) is registered on both the boss and the
 * board soldier. Two coroutines run side by side: HpChange moves the HP once per second, and Fly
 * launches a projectile from the soldier toward the boss every 0.2 s. Destroy stops both, returns
 * any projectiles still in flight to the pool, and pools itself. Update keeps the effect 10 units
 * above the soldier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEffectLifeDraw : BaseBuff
{
	private EnemyItemModel mBoss;

	private SoldierItemModel mSoldier;

	private int mTime;

	private int mHp;

	private string mPath;

	private List<GameObject> mList;

	private Vector3 endPosition;

	private GameObject mParent;

	private string mSound;

	private int mFrame2;

	public void Init(EnemyItemModel boss, SoldierItemModel soldier, int time, int hp, string path, GameObject parent, string sound1, int frame2)
	{
		mList = new List<GameObject>();
		state = 6;
		boss.AddBaseBuff(this);
		soldier.AddBossBuff(this);
		// The target point is fixed at Init, 60 units above the boss and 15 toward the camera.
		// Projectiles do not follow the boss if it moves later.
		endPosition = new Vector3(boss.m_Model.transform.position.x, boss.m_Model.transform.position.y + 60f, boss.m_Model.transform.position.z - 15f);
		mBoss = boss;
		mSoldier = soldier;
		mParent = parent;
		mTime = time;
		mHp = hp;
		mPath = path;
		mSound = sound1;
		mFrame2 = frame2;
		StartCoroutine(HpChange());
		StartCoroutine(Fly());
	}

	private IEnumerator HpChange()
	{
		// Each tick moves hp from the hero to the boss. For example, time 3 with hp 20 takes 60 HP
		// from the hero and gives 60 to the boss over three seconds.
		while (mTime > 0)
		{
			yield return new WaitForSeconds(1f);
			mTime--;
			FightDataService.Instance.ChangeHPByHeroNo(mSoldier.GetsoldierItemInfoVo.heroID, -mHp);
			if (mBoss != null)
			{
				mBoss.changeHp(mHp);
			}
		}
		Destroy();
	}

	private IEnumerator Fly()
	{
		// The loop never ends by itself. Only the StopCoroutine call in Destroy stops new
		// projectiles.
		while (true)
		{
			yield return new WaitForSeconds(0.2f);
			GameObject gameObject = null;
			// A pooled projectile is reused as is. Otherwise a new one is built with a single
			// looping "skill" animation (FramePlayNum -1) of 10 frames.
			if (ObjectPool.Instance.InPool(mPath))
			{
				gameObject = ObjectPool.Instance.GetPool(mPath);
				Soldier2D component = gameObject.GetComponent<Soldier2D>();
				component.Play("skill");
			}
			else
			{
				UIAtlas animationAtlas = FightPreloadManager.Instance.GetAnimationAtlas(mPath);
				gameObject = NGUITools.AddChild(mParent);
				gameObject.name = mPath;
				Soldier2D soldier2D = gameObject.AddComponent<Soldier2D>();
				FrameVO fVO_Nomal = new FrameVO();
				fVO_Nomal.FrameName = "skill";
				fVO_Nomal.FramePlayNum = -1;
				fVO_Nomal.FrameTotalNum = 10;
				List<FrameVO> list = new List<FrameVO>();
				list.Add(fVO_Nomal);
				soldier2D.Init(animationAtlas, list, mFrame2);
				soldier2D.Play("skill");
			}
			gameObject.transform.position = base.gameObject.transform.position;
			// mList tracks projectiles in flight so that Destroy can return any that have not
			// arrived yet.
			mList.Add(gameObject);
			FightSoundManager.Instance.PlaySound(mSound);
			Vector3 angles = FightEffectManager.Instance.GetAngles(gameObject.transform.position, endPosition);
			gameObject.transform.localEulerAngles = angles;
			// Each projectile flies in a straight line over 1.5 s. On arrival, OnFlyComplete gets
			// that projectile as its parameter.
			iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "position", endPosition, "oncomplete", "OnFlyComplete", "oncompletetarget", base.gameObject, "oncompleteparams", gameObject, "easeType", iTween.EaseType.linear));
		}
	}

	private void OnFlyComplete(GameObject go)
	{
		if (mList != null)
		{
			mList.Remove(go);
		}
		ObjectPool.Instance.AddPool(go);
	}

	public override void Destroy()
	{
		mSoldier.RemoveBossBuff(this);
		if (mBoss != null)
		{
			mBoss.RemoveBaseBuff(this);
		}
		StopCoroutine("HpChange");
		StopCoroutine("Fly");
		for (int i = 0; i < mList.Count; i++)
		{
			// Only projectiles that are still active are sent back to the pool here.
			if (mList[i] != null && mList[i].activeSelf)
			{
				ObjectPool.Instance.AddPool(mList[i]);
			}
		}
		mList.Clear();
		ObjectPool.Instance.AddPool(base.gameObject);
	}

	private void Update()
	{
		if (mSoldier != null && mSoldier.m_Model != null)
		{
			base.gameObject.transform.position = new Vector3(mSoldier.m_Model.transform.position.x, mSoldier.m_Model.transform.position.y + 10f, mSoldier.m_Model.transform.position.z - 1f);
		}
	}
}
