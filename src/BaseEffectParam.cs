/*
 * Holds a hero id, a reverse value, a support-skill flag and a skill number that starts at -1.
 */
using UnityEngine;

public class BaseEffectParam
{
	public int heroId;

	public int reverse;

	public bool isSupportSkill;

	public int skillNo = -1;
}
