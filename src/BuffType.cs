using UnityEngine;

/// <summary>
/// The values follow declaration order starting at super = 0, so reordering changes them.
/// </summary>
public enum BuffType
{
    super, 	//无敌
    addAttack, //攻击加成
    reduceAttack, //攻击减免
    addDefense, //防御加成
    reduceDefence,//防御减免
}
