/*
 * Hides a soldier's "Soldier" child for a set number of seconds, then shows it again and returns
 * this buff object to the object pool. Init registers the buff on the soldier and starts the timer
 * coroutine, which later calls Destroy. Meanwhile Update keeps the effect placed 5 units along -z
 * from the soldier's model.
 */
using UnityEngine;
using System.Collections;

public class BossEffectSheep : BaseBuff 
{
	private SoldierItemModel mSoldier;
	private int mTime;

    public BossEffectSheep()
    {

    }

	public void Init(SoldierItemModel soldier,int time,int skillId)
	{
		// Missing or inactive soldiers are skipped before anything is stored or registered.
		if(soldier == null||soldier.m_Model == null||!soldier.m_Model.activeSelf)
			return ;

        mSoldier = soldier;
        mTime = time;
		state = (int)BuffState.BossBuff_Sheep;
        this.skillId = skillId;
        soldier.AddBossBuff(this);
		GameObject go = soldier.m_Model.transform.Find ("Soldier").gameObject;
		go.SetActive (false);

		StartCoroutine (SheepOver());
	}

	private IEnumerator SheepOver()
	{
		yield return new WaitForSeconds (mTime);
		Destroy ();
	}


	public override void Destroy ()
	{
		// The soldier is restored and unregistered only if its model is still active; the object
		// is pooled either way.
		if(mSoldier!=null&&mSoldier.m_Model!=null&&mSoldier.m_Model.activeSelf)
		{
			GameObject go = mSoldier.m_Model.transform.Find ("Soldier").gameObject;
			go.SetActive (true);
			mSoldier.RemoveBossBuff(this);
		}
       
        StopCoroutine("SheepOver");
        ObjectPool.Instance.AddPool(this.gameObject);
	}
	
	void Update()
	{
	    if(mSoldier != null && mSoldier.m_Model != null)
		    this.gameObject.transform.position = mSoldier.m_Model.transform.position+new Vector3(0,0,-5);
	}


}
