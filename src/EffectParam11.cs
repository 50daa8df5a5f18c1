/*
 * Data passed to Effect11: attack and hurt values, target tiles with matching positions, start,
 * end and destroy positions, offsets, and the delay before the event.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam11:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public List<string> tileList;
    public List<Vector3> posList;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 destroyPosition;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam11()
	{
		
	}
}
