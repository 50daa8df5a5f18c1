/*
 * Data passed to Effect14, whose coroutine replaces tileList with one row of seven tile keys
 * before each of its four events.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam14 : BaseEffectParam
{
    public int attack;
    public float attackSkillMul;
    public float attackSkillDefMul;
    public float hurtHpMul;
    public int startHurtHp;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public List<string> tileList;
    public EffectParam14()
    {

    }
}
