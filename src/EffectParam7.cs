/*
 * Data passed to Effect7. Its subType picks the boss buff state, delay times the first event, and
 * continueTime, counted down in place, sets the number of per-second ticks.
 */
using UnityEngine;

public class EffectParam7 : BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public int timeHurtHp;
    public float timeHurtHpMul;
    public int continueTime;
    public int subType;
    public string tile;
    public Vector3 pos;
    public Vector3 startPosition;
    public int offX;
    public int offY;
    public float delay;



    public EffectParam7()
	{
		
	}
}
