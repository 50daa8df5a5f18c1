using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends the soldiers of a board clear into their attacks by troop skill. Melee fighters and
/// summoners are grouped by column (top row first), and all riders of a clear form one cavalry
/// squad; DDPLogic starts each group after its delay. Archers ("shootArrow") and assassins attack
/// one by one after their own DelayTime.
/// </summary>
public class SkillManage
{
    public static SkillManage _self;

    public static SkillManage getInstance()
    {
        if (_self == null)
        {
            _self = new SkillManage();
        }
        return _self;
    }

    public List<List<BaseItemModel>> setFightArr(List<List<BaseItemModel>> groups, SoldierItemModel soldier)
    {
        return AddToColumn(groups, soldier);
    }

    public List<List<BaseItemModel>> setRideArr(List<List<BaseItemModel>> groups, SoldierItemModel soldier)
    {
        if (groups.Count == 0)
        {
            groups.Add(new List<BaseItemModel>());
        }
        groups[0].Add(soldier);
        return groups;
    }

    public List<List<BaseItemModel>> setSummonArr(List<List<BaseItemModel>> groups, SoldierItemModel soldier)
    {
        return AddToColumn(groups, soldier);
    }

    /// <summary>
    /// The soldier joins the group of its column, ordered by row so that the top soldier leads.
    /// </summary>
    private List<List<BaseItemModel>> AddToColumn(List<List<BaseItemModel>> groups, SoldierItemModel soldier)
    {
        List<BaseItemModel> group = groups.Find(g => g[0]._col == soldier._col);
        if (group == null)
        {
            group = new List<BaseItemModel>();
            groups.Add(group);
        }
        int at = group.FindIndex(s => s._row > soldier._row);
        group.Insert(at < 0 ? group.Count : at, soldier);
        return groups;
    }

    public void SkillType(string skill, SoldierItemModel soldier)
    {
        if (skill == "shootArrow")
        {
            DDPLogic.s_Instance.shootArrowSoldierDelay(soldier.GetsoldierItemInfoVo.DelayTime, soldier);
        }
        else if (skill == "assassin")
        {
            DDPLogic.s_Instance.assassinSoldierDelay(soldier.GetsoldierItemInfoVo.DelayTime, soldier);
        }
    }

    public void PlayerdelayFun(SoldierItemModel soldier)
    {
        ShootArrowLogic.Instance.Shoot(soldier);
    }

    public void setAssassinAttack(SoldierItemModel soldier)
    {
        effect6.s_Instance.Init(soldier);
    }

    /// <summary>
    /// Each column group walks up against the enemies of its column, all four enemy rows in reach.
    /// </summary>
    public void sortSkill(List<List<BaseItemModel>> groups)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            FighterCol fighterCol = new FighterCol();
            fighterCol.row = AttackSceneView.gridRow;
            fighterCol.fightCol = groups[i];
        }
    }

    public void rideSkill(List<List<BaseItemModel>> groups)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            new GameObject("CavalrySquad").AddComponent<CavalrySquad>().BuildSquad(groups[i]);
        }
    }

    /// <summary>
    /// The summon kind is the number that ends the soldier's skill name, e.g. "Summon_002" gives 2.
    /// </summary>
    public void summonSkill(List<List<BaseItemModel>> groups)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            for (int j = 0; j < groups[i].Count; j++)
            {
                SoldierItemModel soldier = groups[i][j] as SoldierItemModel;
                string name = soldier.GetsoldierItemInfoVo.freeType;
                effect7.s_Instance.Init(soldier, int.Parse(name.Substring(name.LastIndexOf('_') + 1)));
            }
        }
    }

    /// <summary>
    /// Drops the instance when the board goes, so the next fight starts with a fresh one.
    /// </summary>
    public void restArr()
    {
        _self = null;
    }
}
