/*
 * Data passed to Effect6, which reads only delay. Besides hit values and tiles, it carries a buff
 * asset path and a hero skill configuration for listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam6:BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public int stopTime;
    public int subType;
    public List<string> tileList;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public int offX;
    public int offY;
    public float delay;
    public string buffPath;
    public HeroSkillConfigData hscd;

    public EffectParam6()
	{
		
	}
}
