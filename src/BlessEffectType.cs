/// <summary>
/// NONE is 0, and the values follow declaration order, so inserting a member shifts later values.
/// </summary>
public enum BlessEffectType
{
    NONE,
    GOLD_CHANCE_ADD,//金砖产出几率
    MEAL_CHANCE_ADD,//饭团产出几率
    SWORD_CHANCE_ADD,//碎片产出几率
    COIN_ADD,//金钱增加值
    SCORE_ADD,//积分增加值
    ATTACKandGUID_ADD,//最小攻击力和防御力增加值
    HP_ADD,//生命值增加值
    REBORN,//使用重生次数
}
