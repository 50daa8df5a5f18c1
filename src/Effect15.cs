/*
 * Bans a boss for a while by giving it a Ban buff state, then runs two independent timers from the
 * same parameters. One raises Event_15 after delay seconds. The other raises Event_15_1 after
 * stopTime seconds, removes the buff from the boss, and destroys and pools this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect15 : BaseBuff 
{
    public const string Event_15 = "Event_15";
    public const string Event_15_1  ="Event_15_1";

    private EffectParam15 mEzp;
    private EnemyItemModel mBoss;

    public Effect15()
	{
		 
	}
    


    public void SetEffectInfo(EffectParam15 ezp,EnemyItemModel enemy)
    {
        state = (int)BuffState.BossBuff_Ban;
        mBoss = enemy;
        // A null enemy is allowed; both events still fire, just without any buff registration.
        if (mBoss != null)
        {
            mBoss.AddBaseBuff(this);
        }
        mEzp = ezp;
		StartCoroutine(DisPatchHurtType15());
        StartCoroutine(DisPatchHurtType15_1());
    }
	
	private IEnumerator DisPatchHurtType15()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_15, disCa);
	}

    private IEnumerator DisPatchHurtType15_1()
    {
        yield return new WaitForSeconds(mEzp.stopTime);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_15_1, disCa);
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
