/*
 * Data passed to Effect12. Its delay sets how long Effect12 waits before handing this object to
 * listeners of Event_12_0.
 */
using UnityEngine;

public class EffectParam12 : BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public float bingoHp;
    public int subType;
    public Vector3 pos;
    public int offX;
    public int offY;
    public float delay;

    public EffectParam12()
	{
		
	}
}
