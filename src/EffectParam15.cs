/*
 * Data passed to Effect15. Its delay times Event_15, and stopTime, in whole seconds, times
 * Event_15_1 and the end of the ban.
 */
using UnityEngine;

public class EffectParam15  : BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public int continueTime;
    public int startHurtHp;
    public float hurtHpMul;
    public int stopTime;
    public int subType;
    public string tile;
    public Vector3 pos;
    public int offX;
    public int offY;
    public float delay;



    public EffectParam15()
    {

    }
}
