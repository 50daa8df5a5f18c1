/*
 * Waits the parameter's delay in seconds, then raises Event_6 once with the parameter object as
 * data. SetEffectInfo stores the parameters and starts this single-shot coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect6 : ClientEventDispatcher
{
	public const string Event_6 = "Event_6";
	public const string Event_6_1  ="Event_6_1";

	private EffectParam6 mEzp;
	
	public Effect6()

	{
		
	}


    public void SetEffectInfo(EffectParam6 ezp)
    {
        mEzp = ezp;
		StartCoroutine(DisPatchHurtType6());
    }
	
	private IEnumerator DisPatchHurtType6()
	{
		yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_6, disCa);
        yield return null;
	}
}
