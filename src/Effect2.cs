/*
 * Runs one of three timelines chosen by the parameter's subType and reports through events whose
 * data is a list of the parameter object and the hero number. Subtypes 0 and 4 fire Event_2_0 once
 * after a short wait. Subtypes 1 and 5 fire Event_2_1 once after continueTime one-second ticks.
 * Subtypes 2 and 3 fire Event_2_2_0 on each tick, then Event_2_2_1 at the end. Subtype 3 also
 * disables the hero's trigger skill for the whole run and re-enables it just before the final
 * event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect2 : ClientEventDispatcher
{
	public const string Event_2_0 = "Event_2_0";
    public const string Event_2_1 = "Event_2_1";
    public const string Event_2_2_0 = "Event_2_2_0";
    public const string Event_2_2_1 = "Event_2_2_1";
	
	private EffectParam2 mEzp;
    private string mSoundPath;
    private int mHeroNo = -1;
	public Effect2()

	{
		
	}
	
	public void SetEffectInfo(EffectParam2 ezp, string soundPath,int heroNo)
    {
        mEzp = ezp;
        mSoundPath = soundPath;
        mHeroNo = heroNo;
        // Any other subType starts no coroutine, so no event is raised.
        if (mEzp.subType == 0 || mEzp.subType == 4)
        {
            StartCoroutine(DisPatchHurtType0());
        }
        else if (mEzp.subType == 1 || mEzp.subType == 5)
        {
            StartCoroutine(DisPatchHurtType1());
        }
        else if (mEzp.subType == 2 || mEzp.subType == 3)
        {
            if (mEzp.subType == 3)
            {
                int pos = FightDataService.Instance.GetHeroPosByNo(mHeroNo);
                FightDataService.Instance.SetHeroDisableTriggerSkill(pos, true);
            }

            StartCoroutine(DisPatchHurtType2());
        }
    }
	
	private IEnumerator DisPatchHurtType0()
	{
        FightSoundManager.Instance.PlaySound(mSoundPath);
		// WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the real wait
		// near 0.3 s. At timeScale 2 it waits 0.6 scaled seconds, which pass in 0.3 real seconds.
		yield return new WaitForSeconds (Time.timeScale * 0.3f);
        ClientEventArgs disCa = null;
        disCa = new ClientEventArgs();
        mEzp.reverse = (int)HurtSubType.WaterElf;
        List<object> param = new List<object>();
        param.Add(mEzp);
        param.Add(mHeroNo);
        disCa.data = param;
        DispatchEvent(Event_2_0, disCa);
	}
	
    private IEnumerator DisPatchHurtType1()
    {
        // Counts down a local copy, so mEzp.continueTime is left unchanged. A continueTime of 3
        // gives three sounds and one event after about 3 real seconds.
        int index = mEzp.continueTime;
        List<object> param = null;
        while (index > 0)
        {
            FightSoundManager.Instance.PlaySound(mSoundPath);
            yield return new WaitForSeconds(Time.timeScale * 1);
            index--;
        }
        ClientEventArgs disCa = new ClientEventArgs();
        param = new List<object>();
        param.Add(mEzp);
        param.Add(mHeroNo);
        disCa.data = param;
        DispatchEvent(Event_2_1, disCa);
    }

    private IEnumerator DisPatchHurtType2()
    {
        ClientEventArgs disCa = null;
        List<object> param = null;

        int index = mEzp.continueTime;
        while (index > 0)
        {
            FightSoundManager.Instance.PlaySound(mSoundPath);
            yield return new WaitForSeconds(Time.timeScale * 1);
            index--;
            mEzp.reverse = (int)HurtSubType.SoldierHp;

            disCa = new ClientEventArgs();
            param = new List<object>();
            param.Add(mEzp);
            param.Add(mHeroNo);
            disCa.data = param;
            DispatchEvent(Event_2_2_0, disCa);
        }
        yield return new WaitForSeconds(Time.timeScale * 0.3f);
        if (mEzp.subType == 3)
        {
            int pos = FightDataService.Instance.GetHeroPosByNo(mHeroNo);
            FightDataService.Instance.SetHeroDisableTriggerSkill(pos, false);
        } 
        disCa = new ClientEventArgs();
        param = new List<object>();
        param.Add(mEzp);
        param.Add(mHeroNo);
        disCa.data = param;
        DispatchEvent(Event_2_2_1, disCa);
    }
}
