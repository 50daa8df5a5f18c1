/*
 * Data passed to Effect1. Its continueTime is decremented in place once per tick, so one run uses
 * the instance up.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam1:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public int timeHurtHp;
    public float timeHurtHpMul;
    public int continueTime;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public List<string> tileList;
	public int offX;
	public int offY;
	public float delay;
    public float bingoHp =-1;
	
	public EffectParam1()
	{
		
	}
}
