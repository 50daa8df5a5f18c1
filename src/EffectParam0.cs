/*
 * Plain data for Effect0: attack and hurt values, target tiles and positions, offsets, and the
 * delay Effect0 waits before raising its event.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam0:BaseEffectParam
{
	public int attack;
	public float attackSkillMul;
	public float attackSkillDefMul;
	public float hurtHpMul;
	public int startHurtHp;
	public int subType;
	public Vector3 pos;
	public List<string> tileList;
	public List<Vector3> posList;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam0()
	{
		
	}
}
