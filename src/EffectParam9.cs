/*
 * Data passed to Effect9. Its delay sets the wait before Event_9_0 fires.
 */
using UnityEngine;

public class EffectParam9:BaseEffectParam
{
    public float addSoldierAttack;
    public int continueTime;
    public Vector3 pos;
    public int subType;
    public int offX;
    public int offY;
    public float delay;
	
	public EffectParam9()
	{
		
	}
}
