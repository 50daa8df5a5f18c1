/*
 * Puts a timed buff on a boss and reports it through two events. Event_7_0 fires once after the
 * delay; Event_7_1 then fires every second while continueTime counts down on the shared parameter
 * object. When the count ends, the buff is removed from the boss and the object is destroyed and
 * pooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect7 : BaseBuff 
{
	public const string Event_7_0 = "Event_7_0";
	public const string Event_7_1  ="Event_7_1";

	private EffectParam7 mEzp;
    private EnemyItemModel mBoss;
    private Coroutine mTimer;

    public Effect7()
	{
		 
	}

	public void SetEffectInfo(EffectParam7 ezp,EnemyItemModel enemy)
	{
        mBoss = enemy;
        mEzp = ezp;
        // subType sets the buff state: 0 is Hurt, 1 is Dec, and 2, 3 and 4 share DelAttack. Any
        // other value leaves state as it was.
        if (mEzp.subType == 0)
        {
            state = (int)BuffState.BossBuff_Hurt;
        }
        if (mEzp.subType == 1)
        {
            state = (int)BuffState.BossBuff_Dec;
        }
        if (mEzp.subType == 2 || mEzp.subType == 3 || mEzp.subType == 4)
        {
            state = (int)BuffState.BossBuff_DelAttack;
        }
        if (mBoss != null)
        {
            mBoss.AddBaseBuff(this);
        }
        // Re-initialising stops the previous timer first, so only one countdown runs per object.
        if (mTimer != null)
        {
            StopCoroutine(mTimer);
        }
		mTimer = StartCoroutine(DisPatchHurtType7());
    }
	
	private IEnumerator DisPatchHurtType7()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa0 = new ClientEventArgs();
        disCa0.data = mEzp;
        DispatchEvent(Event_7_0, disCa0);

		while(mEzp.continueTime>0)
		{
            yield return new WaitForSeconds(1);
            mEzp.continueTime--;
            Debug.LogError("掉一次血");
            ClientEventArgs disCa = new ClientEventArgs();
            disCa.data = mEzp;
            DispatchEvent(Event_7_1, disCa);
        }
        if (mBoss != null)
        {
            mBoss.RemoveBaseBuff(this);
        }
        Destroy();
	}

    public override void Destroy()
    {
        base.Destroy();
        ObjectPool.Instance.AddPool(this.gameObject);
    }
}
