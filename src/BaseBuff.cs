using UnityEngine;

/*
 *  Buff基类,继续该类使用
 * */
public class BaseBuff : ClientEventDispatcher
{
    /// <summary>
    /// Boss特殊技能不能作为该类的成员变量
    /// </summary>
    public int skillId = 0;

    /// <summary>
    /// 0覆盖,1叠加,2互斥,3新的,4共存,5战斗开始,6battleOver
    /// </summary>
    public int state = -1; 

    public BaseBuff()
    {
    }

    /// <summary>
    /// 释放操作
    /// </summary>
    public virtual void Destroy()
    {
        state = -1;
    }
}
