/*
 * Data passed to Effect2. Its subType picks the timeline and continueTime counts the one-second
 * ticks; the remaining fields travel to listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam2:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
	public int startAddHp;
	public float addHpMul;
	public float timeAddHpMul;
	public int timeAddHp;
	public int continueTime;
	public Vector3 startPosition;
	public List<Vector3> endPositions;
    public List<int> heros;
	public int subType;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam2()
	{
		
	}
}
