/*
 * Data passed to Effect5, which waits delay seconds and then raises Event_5 with this object. It
 * carries three separate tile lists plus start, end and destroy positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam5:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public float littleHurt;
    public List<string> tileList1;
    public List<string> tileList2;
    public List<string> tileList3;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 destroyPosition;
    public int offX;
    public int offY;
    public float delay;
	
	public EffectParam5()
	{
		
	}
}
