/*
 * Base class for boss special skills: an event dispatcher whose Destroy resets skillId to 0.
 */
using UnityEngine;

/// <summary>
/// BOSS特殊技能基类
/// </summary>
public class BaseBossSkill : ClientEventDispatcher
{
    public int skillId = 0;

    public BaseBossSkill()
    {
    }

    public virtual void Destroy()
    {
        skillId = 0;
    }
}
