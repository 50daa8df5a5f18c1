/*
 * Shared constants: string tags for item kinds, an attack event name, small integer codes, one
 * monster id and a sound asset path.
 */
using UnityEngine;

public class GameDefine {
    /// <summary>
    /// BaseItemModel compares mModelType against ENEMY to choose between a built asset path and the
    /// troop config's Module.
    /// </summary>
    public const string ENEMY = "enemy";
    public const string SOLDIER = "Soldier";
    public const string ATTACK = "attack";
    public const int Normal = 1;
	public const int Move = 2;
    public const int FreeSkill = 3;
    public const int FightStatus = 4;
    public const int Swap=5;
    public const int MeDie=-1;
	public const string COMPLETE_ATTACK="complete_attack";

    public const int fightWaveType = 2;
    /// <summary>
    /// This has the same value as fightWaveType, so code comparing against either constant matches
    /// the same number.
    /// </summary>
    public const int InfiniteFightFB = 2;
    public const int knifeMonsterID = 20003;
    public const string CYCLONE = "cyclone";
    public const string ENGINEER = "engineer";
    public const int ISCALL = 1;
    public const int PARALYSIS = 10;
    public const string DIESOUND = "Fight/SkillSound/NPC/AttackSound_1005";
}
