using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Casts the enemies' active skills (InitiativeEnemySkillManager decides when) and keeps the
/// board-wide ones in force. An enemy's skill is its InitiativeSkill row of the
/// enemyInitiativeSkill table, whose Module names the boss effect it spawns (Frozen, Paralysis,
/// Sheep, Stone, Louse, LifeDraw, SnowBall on RandomNum random soldiers; DarkCloud, HeroFrozen on
/// one; ColFrozen, ColSand on random columns; ReBirth, Grow, DarkShield, DarkSpring, DarkMi, HotGas
/// on the caster). Effect plays once on the caster, with Sound; Effect1 (at EffectFrame1 fps) is
/// the spawned effect, pooled under its path and scaled on enemies by BossSkillConfig.
/// </summary>
public class InitiativeEnemySkill : MonoBehaviour
{
    public static InitiativeEnemySkill _Instance;

    /// <summary>Board-wide skills in force: frozen and sand columns, dark clouds, snow, frozen heroes.</summary>
    public List<BaseBossSkill> EnemySpecialSkill = new List<BaseBossSkill>();

    void Awake()
    {
        _Instance = this;
    }

    void OnDestroy()
    {
        _Instance = null;
    }

    private GameObject Parent
    {
        get { return FightEffectManager.Instance.parent; }
    }

    public void attackEffect(EnemyItemModel enemy)
    {
        EnemySkillData esd = XMLManager.getInstance().EnemyInitiativeClass.GetText(enemy.enemyItemvo.InitiativeSkill);
        if (esd == null)
            return;
        int skillId = int.Parse(esd.No);
        Vector3 pos = enemy.m_Model.transform.position;
        FightSoundManager.Instance.PlaySound(esd.Sound);
        if (esd.Effect != string.Empty)
        {
            GameObject cast = CreateEffect.s_Instance.createEffect(1, pos, esd.Effect, Parent, esd.HitFps);
            cast.transform.GetChild(0).GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete, OnCastComplete);
        }
        List<SoldierItemModel> targets = RandomSoldiers(Mathf.Max(1, esd.RandomNum));
        AttackSceneView view = EnemyItemManager.m_Instence._attackSceneView;
        switch (esd.Module)
        {
            case "Frozen":
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectFrozen>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(s, esd.ContinueTime, skillId);
                break;
            case "Paralysis":
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectParalysis>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(s, esd.ContinueTime, skillId);
                break;
            case "Sheep":
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectSheep>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(s, esd.ContinueTime, skillId);
                break;
            case "Stone":
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectStone>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(s, esd.ContinueTime, skillId);
                break;
            case "Louse":
                // Range is the spread pattern: ','-separated "dCol_dRow" offsets.
                foreach (SoldierItemModel s in targets)
                    LouseFun(s, esd.ContinueTime, s._row + "_" + s._col, esd.Range, esd.Attack, esd.Effect1, esd.Sound1, enemy.enemyItemvo.No, esd.EffectFrame1, skillId);
                break;
            case "LifeDraw":
                // Attack HP a second flows from the soldier's hero to the caster, carried by Effect2 sprites.
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectLifeDraw>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(enemy, s, esd.ContinueTime, esd.Attack, esd.Effect2, Parent, esd.Sound1, esd.EffectFrame2);
                break;
            case "SnowBall":
                foreach (SoldierItemModel s in targets)
                    Add<BossEffectSnowBall>(Spawn(esd, s.m_Model.transform.position, Parent)).Init(s._row, s._col, esd);
                break;
            case "DarkCloud":
                if (targets.Count > 0)
                    Add<BossEffectDarkCloud>(Spawn(esd, targets[0].m_Model.transform.position, Parent)).Init(targets[0]._row, targets[0]._col, esd);
                break;
            case "HeroFrozen":
                // The hero of a random soldier.
                if (targets.Count > 0)
                {
                    int index = FightDataService.Instance.GetHeroPosByNo(targets[0].GetsoldierItemInfoVo.heroID);
                    Add<BossEffectHeroFrozen>(Spawn(esd, FightDataService.Instance.GetHeroPosByPosition(index), Parent)).Init(index, esd);
                }
                break;
            case "ColFrozen":
                // Blocks moves between two neighbouring columns.
                int col1 = Random.Range(0, AttackSceneView.gridCol - 1);
                Vector3 between = (view.getSoldierItemPoint("0_" + col1) + view.getSoldierItemPoint((AttackSceneView.gridRow - 1) + "_" + (col1 + 1))) / 2;
                Add<BossEffectColFrozen>(Spawn(esd, between, Parent)).Init(col1, col1 + 1, esd);
                break;
            case "ColSand":
                int col = Random.Range(0, AttackSceneView.gridCol);
                Vector3 middle = (view.getSoldierItemPoint("0_" + col) + view.getSoldierItemPoint((AttackSceneView.gridRow - 1) + "_" + col)) / 2;
                Add<BossEffectColSand>(Spawn(esd, middle, Parent)).Init(col, esd);
                break;
            case "ReBirth":
                // The sprite child carries the rebirth and the root, under the enemy, is pooled.
                GameObject root = Spawn(esd, pos, enemy.m_Model, enemy);
                Add<BossEffectReBirth>(root.transform.GetChild(0).gameObject).ReBirth(enemy, esd.ContinueTime, esd.HpAdd, esd.Sound1);
                break;
            case "Grow":
                Add<BossEffectGrow>(enemy.m_Model).Grow(enemy, esd.AttackAdd, esd.HpAdd, esd.Sound1, esd.No);
                break;
            case "DarkShield":
                Add<BossEffectDarkShield>(Spawn(esd, pos, Parent, enemy)).Init(enemy, esd);
                break;
            case "DarkSpring":
                Add<BossEffectDarkSpring>(Spawn(esd, pos, Parent, enemy)).Init(enemy, esd);
                break;
            case "DarkMi":
                Add<BossEffectDarkMi>(Spawn(esd, pos, Parent, enemy)).Init(enemy, esd);
                break;
            case "HotGas":
                Add<BossEffectHotGas>(Spawn(esd, pos, Parent, enemy)).Init(enemy, esd);
                break;
        }
    }

    /// <summary>Puts a louse on the soldier (a first cast, or one spreading from a burst louse).</summary>
    public void LouseFun(SoldierItemModel soldier, int time, string tile, string roundTile, int hp, string path, string sound1, string enemyId, int frame1, int skillId)
    {
        GameObject go = CreateEffect.s_Instance.createEffect(1, soldier.m_Model.transform.position, path, Parent, frame1, "nomal");
        Add<BossEffectLouse>(go).Init(soldier, time, tile, roundTile, hp, path, sound1, enemyId, frame1, skillId);
    }

    /// <summary>Ends every boss skill with one of these ids: the board-wide ones, the buffs on soldiers and those on enemies.</summary>
    public void DispelBuff(List<int> skillIds)
    {
        foreach (int id in skillIds)
        {
            foreach (BaseBossSkill skill in EnemySpecialSkill.ToArray())
            {
                if (skill.skillId == id)
                    skill.Destroy();
            }
            foreach (List<SoldierItemModel> row in DDPLogic.s_Instance.objArray)
            {
                foreach (SoldierItemModel soldier in row)
                {
                    if (soldier != null)
                        soldier.DispelBuff(id);
                }
            }
            foreach (EnemyItemModel enemy in new List<EnemyItemModel>(EnemyItemManager.m_Instence._enemyObj.Values))
            {
                foreach (BaseBuff buff in enemy.BaseBuffs.ToArray())
                {
                    if (buff.skillId == id)
                        buff.Destroy();
                }
            }
        }
    }

    /// <summary>Whether moves between these two columns are frozen (either order).</summary>
    public bool HasColFrozen(int colA, int colB)
    {
        return EnemySpecialSkill.Exists(s => s is BossEffectColFrozen f && (f.Cols == colA + "_" + colB || f.Cols == colB + "_" + colA));
    }

    public bool HasColSand(int col)
    {
        return EnemySpecialSkill.Exists(s => s is BossEffectColSand f && f.Col == col);
    }

    public bool HasSnowIce(int row, int col)
    {
        return EnemySpecialSkill.Exists(s => s is BossEffectSnowBall f && f.Tile == row + "_" + col);
    }

    /// <summary>The speed factor of the snow on this tile, 1 without snow.</summary>
    public float GetSnowRate(int row, int col)
    {
        BossEffectSnowBall snow = EnemySpecialSkill.Find(s => s is BossEffectSnowBall f && f.Tile == row + "_" + col) as BossEffectSnowBall;
        return snow == null ? 1f : snow.mRate;
    }

    private void OnCastComplete(object sender, ClientEventArgs ca)
    {
        Soldier2D cast = sender as Soldier2D;
        cast.RemoveEventListener(Soldier2D.SoldierComplete, OnCastComplete);
        ObjectPool.Instance.AddPool(cast.transform.parent.gameObject);
    }

    /// <summary>The skill's Effect1 at pos under parent; on an enemy it takes the BossSkillConfig scale of a boss or an enemy.</summary>
    private GameObject Spawn(EnemySkillData esd, Vector3 pos, GameObject parent, EnemyItemModel onEnemy = null)
    {
        GameObject go = CreateEffect.s_Instance.createEffect(1, pos, esd.Effect1, parent, esd.EffectFrame1, "nomal");
        BossSkillConfigData config = XMLManager.getInstance().BossSkillConfigXmlClass.GetBossSkillConfigData(esd.Effect1);
        float scale = 1f;
        if (onEnemy != null && config != null)
            scale = onEnemy.enemyItemvo.enemyType == 2 ? config.BossScale : config.EnemyScale;
        go.transform.localScale = new Vector3(scale, scale, 1f);
        return go;
    }

    private T Add<T>(GameObject go) where T : Component
    {
        return BramedexTools.GetComponentInObject<T>(ref go);
    }

    /// <summary>Up to count different soldiers, settled on the board, that can take a boss buff.</summary>
    private List<SoldierItemModel> RandomSoldiers(int count)
    {
        List<SoldierItemModel> all = new List<SoldierItemModel>();
        foreach (List<SoldierItemModel> row in DDPLogic.s_Instance.objArray)
            all.AddRange(row.FindAll(s => s != null && s.m_Model != null && s.m_Model.activeSelf && s.soldierStatus && s._ballColor != 0 && !s.IsInCancalArray && s.CanAddBuff()));
        List<SoldierItemModel> picked = new List<SoldierItemModel>();
        while (picked.Count < count && all.Count > 0)
        {
            int i = Random.Range(0, all.Count);
            picked.Add(all[i]);
            all.RemoveAt(i);
        }
        return picked;
    }
}
