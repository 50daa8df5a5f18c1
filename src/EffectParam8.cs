/*
 * Data passed to Effect8, which waits delay seconds before raising Event_8 with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam8:BaseEffectParam
{
    public int continueTime;
    public List<string> tileList;
    public List<Vector3> posList;
    public Vector3 pos;
    public string tile;
    public int offX;
    public int offY;
    public float delay;
	
	public EffectParam8()
	{
		
	}
}
