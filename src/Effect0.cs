/*
 * Waits the parameter's delay in seconds, then raises Event_0 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts this single-shot coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect0 : ClientEventDispatcher
{
	public const string Event_0 = "Event_0";
	
	private EffectParam0 mEzp;
	
	public Effect0()

	{
		
	}
	
	public void SetEffectInfo(EffectParam0 ezp)
	{
		mEzp = ezp;
		StartCoroutine(DisPatchHurtType0());
	}
	
	private IEnumerator DisPatchHurtType0()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_0, disCa);
        yield return null;
	}
}
