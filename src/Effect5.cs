/*
 * Waits the parameter's delay in seconds, then raises Event_5 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect5 : ClientEventDispatcher
{
	public const string Event_5 = "Event_5";
	
	private EffectParam5 mEzp;
	
	public Effect5()

	{
		
	}
	
	public void SetEffectInfo(EffectParam5 ezp)
	{
		mEzp = ezp;
		StartCoroutine(DisPatchHurtType5());
	}
	
	private IEnumerator DisPatchHurtType5()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_5, disCa);
        yield return null;
	}
}
