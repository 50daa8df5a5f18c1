/*
 * Keeps four buff slots on this object and registers itself with FightDataService. If the
 * inspector list is missing or has another size, it builds four SuperBuff components in its place.
 * Timed buff requests go to one slot chosen by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffManager : MonoBehaviour {
    public List<Buff> mSuperBuffs;

	void Start () {
        if (mSuperBuffs == null || mSuperBuffs.Count != 4)
        {
            mSuperBuffs = new List<Buff>();
            for (int i = 0; i < 4; ++i)
            {
                mSuperBuffs.Add(this.gameObject.AddComponent<SuperBuff>());
            }
        }
        FightDataService.Instance.mBuffManager = this;
	}

    public void EnterSuperBuffForTime(int pos, float superTime, int state, int random)
    {
        // Positions outside 0 to Count-1 are dropped with no effect.
        if (pos < 0 || pos >= mSuperBuffs.Count)
        {
            return;
        }
        mSuperBuffs[pos].EnterStateForTime(superTime, state, random);
    }
}
