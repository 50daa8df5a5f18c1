/*
 * Waits the parameter's delay in seconds, then raises Event_11 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect11 : ClientEventDispatcher
{
	public const string Event_11 = "Event_11";
    
	private EffectParam11 mEzp;
	public Effect11()

	{
		
	}
	
	public void SetEffectInfo(EffectParam11 ezp)
	{
		mEzp = ezp;
        StartCoroutine(DisPatchHurtType11());
	}
	
	private IEnumerator DisPatchHurtType11()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_11, disCa);
        yield return null;
	}
}
