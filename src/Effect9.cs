/*
 * Waits the parameter's delay, then raises Event_9_0 once carrying the parameter object.
 * SetEffectInfo stores the parameters and starts this single-shot coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect9 : ClientEventDispatcher
{
	public const string Event_9_0 = "Event_9_0";
	public const string Event_9_1  ="Event_9_1";


    private EffectParam9 mEzp;
	
	public Effect9()

	{
		
	}
	
	public void SetEffectInfo(EffectParam9 ezp)
	{
        mEzp = ezp;
		StartCoroutine(DisPatchHurtType9());
	}
	
	private IEnumerator DisPatchHurtType9()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_9_0, disCa);
	}
}
