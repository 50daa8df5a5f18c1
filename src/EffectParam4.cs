/*
 * Data passed to Effect4, which waits delay seconds and then raises Event_4 carrying this object,
 * including its tile list and positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam4:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public List<string> tileList;
    public Vector3 startPosition;
    public Vector3 endPosition;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam4()
	{
		
	}
}
