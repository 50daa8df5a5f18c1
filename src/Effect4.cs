/*
 * Waits the parameter's delay in seconds, then raises Event_4 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect4 : ClientEventDispatcher
{
	public const string Event_4 = "Event_4";
	
	private EffectParam4 mEzp;
	
	public Effect4()

	{
		
	}
	
	public void SetEffectInfo(EffectParam4 ezp)
	{
		mEzp = ezp;
		StartCoroutine(DisPatchHurtType4());
	}
	
	private IEnumerator DisPatchHurtType4()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_4, disCa);
        yield return null;
	}
}
