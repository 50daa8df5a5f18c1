/*
 * Turns a soldier to stone for a set time by hiding its "Soldier" child, registering a stone buff
 * and starting a timer coroutine. When the timer calls Destroy, a soldier that is still active is
 * shown again and its ball colour is set to Empty. DestroyGameObject is then called on it and the
 * buff is removed, after which this object returns to the pool.
 */
using UnityEngine;
using System.Collections;


public class BossEffectStone : BaseBuff 
{
    private SoldierItemModel mSoldier;
    private int mTime;
    public BossEffectStone()

    {

    }


	public void Init(SoldierItemModel soldier,int time,int skillId)
	{
		if(soldier == null || soldier.m_Model == null ||!soldier.m_Model.activeSelf)
			return ;
        state = (int)BuffState.BossBuff_Stone;
        this.skillId = skillId;
        soldier.AddBossBuff(this);

        mSoldier = soldier;
        mTime = time;
		GameObject go = soldier.m_Model.transform.Find ("Soldier").gameObject;
		go.SetActive (false);
		StartCoroutine (StoneOver());
	}
	
	private IEnumerator StoneOver()
	{
		yield return new WaitForSeconds (mTime);
		Destroy ();
	}
	
	
	public override void Destroy ()
	{
		if(mSoldier!=null&&mSoldier.m_Model!=null&&mSoldier.m_Model.activeSelf)
		{
			GameObject go = mSoldier.m_Model.transform.Find ("Soldier").gameObject;
			go.SetActive (true);
			mSoldier._ballColor = (int)ColorType.Empty;
			mSoldier.DestroyGameObject();
			mSoldier.RemoveBossBuff(this);
		}
        
        StopCoroutine("StoneOver");
        ObjectPool.Instance.AddPool(this.gameObject);
	}
}
