/*
 * Waits the parameter's delay, then raises Event_12_0 once with the parameter object as data.
 * SetEffectInfo stores the parameters and starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Effect12 : ClientEventDispatcher
{
    public const string Event_12_0 = "Event_12_0";

    private EffectParam12 mEzp;

    public Effect12()

    {

    }

    public void SetEffectInfo(EffectParam12 ezp)
    {
        mEzp = ezp;
        StartCoroutine(DisPatchHurtType12());
    }

    private IEnumerator DisPatchHurtType12()
    {
        yield return new WaitForSeconds(mEzp.delay);
        ClientEventArgs disCa = new ClientEventArgs();
        disCa.data = mEzp;
        DispatchEvent(Event_12_0, disCa);
    }
}
