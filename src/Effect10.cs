/*
 * Waits the parameter's delay, then raises Event_10_0 once carrying the parameter object.
 * SetEffectInfo stores the parameters and starts this single-shot coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect10 : ClientEventDispatcher
{
	public const string Event_10_0 = "Event_10_0";
    public const string Event_10_1 = "Event_10_1";
    
	private EffectParam10 mEzp;
	
	public Effect10()

	{
		
	}
	
	public void SetEffectInfo(EffectParam10 ezp)
	{
		mEzp = ezp;
		StartCoroutine(DisPatchHurtType1());
	}
	
	private IEnumerator DisPatchHurtType1()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_10_0, disCa);
	}
}
