/*
 * Ticks once per second: each tick plays the sound, waits one second, decrements continueTime,
 * marks the data as Hurt and raises Event_1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect1 : ClientEventDispatcher
{
	public const string Event_1 = "Event_1";
	
	private EffectParam1 mEzp;
    private string mSoundPath;

	public Effect1()

	{
		
	}
	
	public void SetEffectInfo(EffectParam1 ezp,string soundPath)
	{
		mEzp = ezp;
        mSoundPath = soundPath;
        StartCoroutine(DisPatchHurtType1());
	}
	
	private IEnumerator DisPatchHurtType1()
	{
		// The shared parameter object is counted down in place. With continueTime 3, the event
		// fires three times, carrying 2, 1 and 0; a value of zero or less fires nothing.
		while(mEzp.continueTime>0)
		{
            FightSoundManager.Instance.PlaySound(mSoundPath);
            yield return new WaitForSeconds(1);
            mEzp.continueTime--;
            mEzp.reverse = (int)HurtSubType.Hurt;
            ClientEventArgs disCa = new ClientEventArgs();
            disCa.data = mEzp;
            DispatchEvent(Event_1, disCa);
        }
	}
}
