/*
 * Data passed to Effect10, which reads only delay before raising its event; the other fields
 * travel to listeners inside the event.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam10:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public int startHurtHp;
    public float hurtHpMul;
    public int continueTime;
    public float delAttack;
    public List<string> tileList;
    public Vector3 pos;
	public int offX;
	public int offY;
	public float delay;
	
	public EffectParam10()
	{
		
	}
}
