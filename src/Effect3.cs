/*
 * Runs a per-second tick effect. If subType is TimeHurt, Event_3_0 fires at once inside
 * SetEffectInfo, before any waiting. A coroutine then plays the sound, waits one second, counts
 * continueTime down on the shared parameter object and raises Event_3_1, repeating until the count
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect3 : ClientEventDispatcher
{
	public const string Event_3_0 = "Event_3_0";
	public const string Event_3_1 = "Event_3_1";
	
	private EffectParam3 mEp;
    private string mSoundPath;

	public Effect3()
	{
		
	}
	
	public void SetEffectInfo(EffectParam3 ep,string soundPath)
	{
		mEp = ep;
        mSoundPath = soundPath;
		if(mEp.subType ==(int)HurtSubType.TimeHurt)
		{
            ClientEventArgs de = new ClientEventArgs();
            de.data = mEp;
            DispatchEvent(Event_3_0, de);
		}
		StartCoroutine(DisPatchHurtType3());
	}
	
	private IEnumerator DisPatchHurtType3()
	{
		while(mEp.continueTime>0)
		{
            FightSoundManager.Instance.PlaySound(mSoundPath);
            yield return new WaitForSeconds(1);
            mEp.continueTime--;
            ClientEventArgs disCa = new ClientEventArgs();
            disCa.data = mEp;
            DispatchEvent(Event_3_1, disCa);
        }

	}
}
