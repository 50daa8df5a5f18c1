/*
 * Waits the parameter's delay in seconds, then raises Event_8 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect8 : ClientEventDispatcher
{
	public const string Event_8 = "Event_8";
	
	private EffectParam8 mEzp;
	
	public Effect8()

	{
		
	}


	public void SetEffectInfo(EffectParam8 ezp)
	{
		mEzp = ezp;
		StartCoroutine(DisPatchHurtType8());
	}
	
	private IEnumerator DisPatchHurtType8()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_8, disCa);
        yield return null;
	}
}
