/*
 * Plain holder of two float modifiers, a duration, one start and two end positions, offsets and a
 * delay.
 */
using UnityEngine;

public class EffectParam13 : BaseEffectParam
{
    public float addSoldierAttack;
    public float delEnemyAttack;
    public int continueTime;
    public Vector3 startPosition;
    public Vector3 endPosition0;
    public Vector3 endPosition1;
    public int offX;
    public int offY;
    public float delay;

    public EffectParam13()
	{
		
	}
}
