/*
 * Data passed to Effect3. A subType equal to TimeHurt triggers an immediate event, and
 * continueTime is counted down to zero in place, one step per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam3:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public int subType;
	public int timeHurtHp;
	public float timeHurtHpMul;
	public int startHurtHp;
	public float hurtHpMul;
	public int continueTime;
	public Vector3 startPosition;
    public Vector3 endPosition;
    public List<string> tileList;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam3()
	{
		
	}
}
