using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The heroes' side of a fight: HP and energy per hero position (the order of
/// Client.Data.OutHeroInfoList), who is alive, the skills they carry and the bonuses of their ring
/// skills. HP changes are told to the HP bars (mOnChangeHp); a hero at 0 HP falls (its soldiers
/// turn grey) and when all have fallen endFightState fires. It also runs the hero skills: a
/// broken bubble plays the hero's showcase (SetHeroSkill), then the skill goes to
/// FightEffectManager.PlayHeroSkill&lt;Type&gt; with its EffectParam filled from the HeroSkill row,
/// the hero and the targets. The data is built on first use in a fight and dropped by
/// RemoveDelegate when the fight ends.
/// </summary>
public class FightDataService
{
    private static FightDataService instance;

    public static FightDataService Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FightDataService();
            }
            return instance;
        }
    }

    public event EndFightState endFightState;
    public event OnChangeHpDelegate mOnChangeHp;

    public FightUIController FUIC;
    public BuffManager mBuffManager;
    public Vector3 mSoliderCenter;
    public Vector3 mEnemyCenter;

    private int[] mCurrentHp;
    private int[] mMaxHp;
    private float[] mCurrentMp;
    private bool[] mDisablePlusEnergy;
    private bool[] mDisableTriggerSkill;
    private Dictionary<long, HeroAndSkill> mHeroAndSkill;
    private Dictionary<long, HeroIconController> mHeroIcons = new Dictionary<long, HeroIconController>();

    public int[] MCurrentHp
    {
        get { if (mCurrentHp == null) InitHpAndMp(); return mCurrentHp; }
    }

    public int[] MMaxHp
    {
        get { if (mCurrentHp == null) InitHpAndMp(); return mMaxHp; }
    }

    public float[] MCurrentMp
    {
        get { if (mCurrentHp == null) InitHpAndMp(); return mCurrentMp; }
    }

    private List<QueryHeroInfoRe> Heroes
    {
        get { return Client.Instance().Data.OutHeroInfoList; }
    }

    /// <summary>
    /// Max HP is the hero's Health at its level plus its equipment's. A dragon fight goes on with
    /// the HP and energy the heroes kept from the last one; others start full and empty.
    /// </summary>
    public void InitHpAndMp()
    {
        int n = Heroes.Count;
        mCurrentHp = new int[n];
        mMaxHp = new int[n];
        mCurrentMp = new float[n];
        // By place (four at most), as a boss's freeze may end after the fight let its heroes go.
        mDisablePlusEnergy = new bool[4];
        mDisableTriggerSkill = new bool[4];
        bool keep = FightProxy.Instance.FightType == 3;
        for (int i = 0; i < n; i++)
        {
            QueryHeroInfoRe hero = Heroes[i];
            int[] properties;
            XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(hero.getHeroNo().ToString(), hero.getHeroLevel(), out properties);
            mMaxHp[i] = properties[0] + BattleValue.Instence.GetEquipAddHealth(hero.getEquips());
            mCurrentHp[i] = keep && hero.getHp() > 0 ? Mathf.Min(hero.getHp(), mMaxHp[i]) : mMaxHp[i];
            mCurrentMp[i] = keep ? hero.getMp() : 0;
        }
    }

    /// <summary>
    /// Each hero out with its active skill (showSkillNo) and its ring skill, by hero id.
    /// </summary>
    public Dictionary<long, HeroAndSkill> GetHeroAndSkillInfo()
    {
        if (mHeroAndSkill == null)
        {
            mHeroAndSkill = new Dictionary<long, HeroAndSkill>();
            foreach (QueryHeroInfoRe hero in Heroes)
            {
                HeroItemData item = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(hero.getHeroNo().ToString());
                HeroAndSkill hs = new HeroAndSkill();
                hs.heroData = hero;
                hs.skillData = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(item.showSkillNo);
                hs.ringSkillData = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(item.RingSkillNo);
                mHeroAndSkill[hero.getHeroId()] = hs;
            }
        }
        return mHeroAndSkill;
    }

    public void SetUpdateEventDelegate(Dictionary<long, HeroIconController> icons)
    {
        mHeroIcons = icons;
    }

    /// <summary>
    /// The fight is over: listeners, icons and the heroes' fight data are let go.
    /// </summary>
    public void RemoveDelegate()
    {
        endFightState = null;
        mOnChangeHp = null;
        mHeroIcons = new Dictionary<long, HeroIconController>();
        mHeroAndSkill = null;
        mCurrentHp = null;
    }

    #region 位置
    /// <summary>Position of the hero heroNo among the heroes out, -1 if not out.</summary>
    public int GetHeroPosByNo(int heroNo)
    {
        return Heroes.FindIndex(h => h.getHeroNo() == heroNo);
    }

    public long GetHeroIDByNo(int heroNo)
    {
        return Heroes[GetHeroPosByNo(heroNo)].getHeroId();
    }

    /// <summary>Where the hero icon of a position is.</summary>
    public Vector3 GetHeroPosByPosition(int pos)
    {
        return FUIC.GetHICByPos(pos).HeroAnchor.position;
    }

    /// <summary>Where the icon of the hero heroId is; the soldiers' centre for a hero not shown.</summary>
    public Vector3 GetHeroPos(long heroId)
    {
        HeroIconController icon;
        return mHeroIcons.TryGetValue(heroId, out icon) ? icon.HeroAnchor.position : mSoliderCenter;
    }
    #endregion

    #region 生命
    public bool IsHeroDie(int heroNo)
    {
        int pos = GetHeroPosByNo(heroNo);
        return pos >= 0 && MCurrentHp[pos] <= 0;
    }

    public void ChangeHPByHeroNo(int heroNo, int delta)
    {
        int pos = GetHeroPosByNo(heroNo);
        if (pos >= 0)
        {
            ChangeHpAt(pos, delta);
        }
    }

    /// <summary>
    /// The team wins back value HP, shared among the living heroes.
    /// </summary>
    public void ChangeHp(int value)
    {
        List<int> living = new List<int>();
        for (int i = 0; i < MCurrentHp.Length; i++)
        {
            if (MCurrentHp[i] > 0)
            {
                living.Add(i);
            }
        }
        foreach (int pos in living)
        {
            ChangeHpAt(pos, value / living.Count);
        }
    }

    /// <summary>
    /// A fallen hero takes no change. Damage is kept off by the hero's super buff: state 1 always,
    /// state 2 at its random percent.
    /// </summary>
    private void ChangeHpAt(int pos, int delta)
    {
        if (MCurrentHp[pos] <= 0)
        {
            return;
        }
        if (delta < 0 && mBuffManager != null)
        {
            Buff buff = mBuffManager.mSuperBuffs[pos];
            if (buff.MInState == 1 || (buff.MInState == 2 && UnityEngine.Random.Range(0, 100) < buff.MRandom))
            {
                return;
            }
        }
        int old = mCurrentHp[pos];
        mCurrentHp[pos] = Mathf.Clamp(old + delta, 0, mMaxHp[pos]);
        if (mOnChangeHp != null)
        {
            mOnChangeHp(pos, mCurrentHp[pos] - old);
        }
        if (mCurrentHp[pos] == 0)
        {
            SetAlive(pos, false);
            if (Array.TrueForAll(mCurrentHp, hp => hp <= 0) && endFightState != null)
            {
                endFightState();
            }
        }
    }

    private void SetAlive(int pos, bool alive)
    {
        FUIC.SetHeroAliveAtPos(pos, alive);
        DDPLogic.s_Instance.HeroDie(Heroes[pos].getHeroNo(), !alive);
    }

    /// <summary>
    /// The revive: every hero back to full HP, the fallen ones alive again.
    /// </summary>
    public void MakeAllHeroHPFull()
    {
        for (int i = 0; i < MCurrentHp.Length; i++)
        {
            int old = mCurrentHp[i];
            mCurrentHp[i] = mMaxHp[i];
            if (old <= 0)
            {
                SetAlive(i, true);
            }
            if (mOnChangeHp != null)
            {
                mOnChangeHp(i, mMaxHp[i] - old);
            }
        }
    }

    /// <summary>
    /// The hero heroNo's super buff (state 1 or 2, see ChangeHpAt) for seconds.
    /// </summary>
    public void SetHeroSuperBuffForSeconds(int heroNo, int seconds, int state, int random)
    {
        mBuffManager.EnterSuperBuffForTime(GetHeroPosByNo(heroNo), seconds, state, random);
    }
    #endregion

    #region 能量
    public void SetHeroDisablePlusEnergy(int pos, bool isDis)
    {
        if (mCurrentHp == null) InitHpAndMp();
        mDisablePlusEnergy[pos] = isDis;
    }

    public void SetHeroDisableTriggerSkill(int pos, bool isDis)
    {
        if (mCurrentHp == null) InitHpAndMp();
        mDisableTriggerSkill[pos] = isDis;
    }

    /// <summary>
    /// A living hero that is shown, not blocked and not yet full can take energy.
    /// </summary>
    public bool CanAddEnergy(long heroId)
    {
        HeroIconController icon;
        if (!mHeroIcons.TryGetValue(heroId, out icon))
        {
            return false;
        }
        int pos = Heroes.FindIndex(h => h.getHeroId() == heroId);
        return icon.ALIVE && !mDisablePlusEnergy[pos] && icon.GetCurrentEnergy() < icon.mMaxEnergy;
    }

    public void HeroAddEnergy(long heroId, float amount)
    {
        if (CanAddEnergy(heroId))
        {
            mHeroIcons[heroId].AddEnergy(amount);
        }
    }

    /// <summary>
    /// False while the hero's skills are blocked (a frozen hero).
    /// </summary>
    public bool CanTriggerSkill(long heroId)
    {
        int pos = Heroes.FindIndex(h => h.getHeroId() == heroId);
        return pos < 0 || !mDisableTriggerSkill[pos];
    }
    #endregion

    #region 光环技能
    /// <summary>
    /// The sum of AddSoldierAttack over the ring skills of this Type among the heroes out.
    /// </summary>
    private float RingSkill(int type)
    {
        float sum = 0;
        foreach (HeroAndSkill hs in GetHeroAndSkillInfo().Values)
        {
            if (hs.ringSkillData != null && hs.ringSkillData.Type == type)
            {
                sum += hs.ringSkillData.AddSoldierAttack;
            }
        }
        return sum;
    }

    /// <summary>Melee soldiers' attack bonus.</summary>
    public float GetRingSkill_70() { return RingSkill(70); }
    /// <summary>Hero skill damage bonus.</summary>
    public float GetRingSkill_75() { return RingSkill(75); }
    /// <summary>All soldiers' attack bonus.</summary>
    public float GetRingSkill_76() { return RingSkill(76); }
    /// <summary>Hero skill heal bonus.</summary>
    public float GetRingSkill_77() { return RingSkill(77); }
    /// <summary>Archers' attack bonus.</summary>
    public float GetRingSkill_78() { return RingSkill(78); }
    /// <summary>Archers' extra combo.</summary>
    public int GetRingSkill_81() { return (int)RingSkill(81); }
    /// <summary>Melee soldiers' extra combo.</summary>
    public int GetRingSkill_82() { return (int)RingSkill(82); }
    #endregion

    #region 英雄技能
    /// <summary>
    /// n of the tiles at random (all of them when there are no more).
    /// </summary>
    public List<string> RandomRange(List<string> tiles, int n)
    {
        List<string> left = new List<string>(tiles);
        List<string> result = new List<string>();
        while (result.Count < n && left.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, left.Count);
            result.Add(left[i]);
            left.RemoveAt(i);
        }
        return result;
    }

    /// <summary>
    /// A hero's bubble broke: its showcase plays, and the skill follows (freeHeroSkill).
    /// </summary>
    public void SetHeroSkill(string heroId, long skillNo, Vector3 pos, bool isSupportSkill)
    {
        QueryHeroInfoRe hero = HeroById(heroId);
        ShowBigSkill.m_this.setPro(heroId, skillNo, pos, isSupportSkill);
        ShowBigSkill.m_this.showBigSkill(hero.getHeroNo().ToString());
    }

    public void freeHeroSkill(string heroId, long skillNo, Vector3 point, bool isSupportSkill)
    {
        HeroRequireSendSkill(heroId, skillNo, isSupportSkill, point);
    }

    private QueryHeroInfoRe HeroById(string heroId)
    {
        long id = long.Parse(heroId);
        return id == -1 ? Client.Instance().Data.OutNPCHelpHeroInfoRe : Heroes.Find(h => h.getHeroId() == id);
    }

    /// <summary>
    /// Plays skill skillNo of the hero (-1: no hero skill) as PlayHeroSkill&lt;Type&gt;. Its target
    /// is an enemy at random with the cells of the skill's Range around it, or RanNum enemies at
    /// random; heals go to the living heroes. The EffectParam fields are filled by name. Type 60
    /// dispels the boss skills on the board and those on the enemies, each a target of its own.
    /// </summary>
    public void HeroRequireSendSkill(string heroId, long skillNo, bool isSupportSkill, Vector3 point)
    {
        if (skillNo == -1)
        {
            return;
        }
        HeroSkillData hsd = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(skillNo.ToString());
        QueryHeroInfoRe hero = HeroById(heroId);
        HeroItemData item = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(hero.getHeroNo().ToString());
        FightPro fp = XMLManager.Instance.FightProXmlClass.GetText("FightPro");
        int attack = item.Attack + item.AttackAdd * (hero.getHeroLevel() - 1);
        EnemyItemManager.m_Instence.enemyItemSkillFive(InitiativeEnemySkillManager.enemyHeroSkillTrigger);
        if (hsd.Type == 15)
        {
            FightEffectManager.Instance.PlayHeroSkill15(hsd, fp, attack, (int)long.Parse(heroId));
            return;
        }
        if (hsd.Type == 60)
        {
            List<BaseBossSkill> buffs = InitiativeEnemySkill._Instance.EnemySpecialSkill;
            List<int> ids = buffs.ConvertAll(b => b.skillId);
            List<Transform> targets = buffs.ConvertAll(b => b.transform);
            // The buffs standing on the enemies (dark shield, spring, mirror, hot gas) are targets too.
            foreach (EnemyItemModel enemy in new HashSet<EnemyItemModel>(EnemyItemManager.m_Instence._enemyObj.Values))
            {
                foreach (BaseBuff buff in enemy.BaseBuffs)
                {
                    ids.Add(buff.skillId);
                    targets.Add(buff.transform);
                }
            }
            HeroIconController hic;
            mHeroIcons.TryGetValue(long.Parse(heroId), out hic);
            FightEffectManager.Instance.PlayHeroSkill60(long.Parse(heroId), hsd, ids, targets, hic);
            return;
        }
        MethodInfo play = typeof(FightEffectManager).GetMethod("PlayHeroSkill" + hsd.Type);
        if (play == null || play.GetParameters().Length != 2)
        {
            return;
        }

        EnemyItemModel target = EnemyItemManager.m_Instence.randomAimPoint();
        List<string> tiles = new List<string>();
        if (hsd.RanNum > 0)
        {
            tiles = RandomRange(new List<string>(EnemyItemManager.m_Instence._enemyObj.Keys), hsd.RanNum);
        }
        else if (target != null)
        {
            tiles.Add(target._row + "_" + target._col);
            foreach (string offset in hsd.Range.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] rc = offset.Split('_');
                string tile = (target._row + int.Parse(rc[0])) + "_" + (target._col + int.Parse(rc[1]));
                // Type 7's subType 1 takes the cells of its range where no enemy stands too (IEffect7).
                if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(tile) || hsd.Type == 7 && hsd.SubType == 1 && SoldierGridManager.Instance.mEnemyTileDic.ContainsKey(tile))
                {
                    tiles.Add(tile);
                }
            }
        }
        List<Vector3> tilePos = tiles.ConvertAll(t => EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint(t));
        Vector3 targetPos = tilePos.Count > 0 ? tilePos[0] : mEnemyCenter;
        List<int> heros = new List<int>();
        List<Vector3> heroPos = new List<Vector3>();
        for (int i = 0; i < Heroes.Count; i++)
        {
            if (MCurrentHp[i] > 0)
            {
                heros.Add(Heroes[i].getHeroNo());
                heroPos.Add(GetHeroPosByPosition(i));
            }
        }

        Dictionary<string, object> values = new Dictionary<string, object>();
        values["heroId"] = (int)long.Parse(heroId);
        values["isSupportSkill"] = isSupportSkill;
        values["skillNo"] = int.Parse(hsd.No);
        values["attack"] = attack;
        values["attackSkillMul"] = fp.AttackSkillMul;
        values["attackSkillDefMul"] = fp.AttackSkillDefMul;
        values["hurtHpMul"] = hsd.HurtHpMul;
        values["startHurtHp"] = hsd.StartHurtHp;
        values["timeHurtHp"] = hsd.TimeHurtHp;
        values["timeHurtHpMul"] = hsd.TimeHurtHpMul;
        values["startAddHp"] = hsd.StartAddHp;
        values["addHpMul"] = hsd.AddHpMul;
        values["timeAddHp"] = hsd.TimeAddHp;
        values["timeAddHpMul"] = hsd.TimeAddHpMul;
        values["continueTime"] = hsd.ContinueTime;
        values["stopTime"] = hsd.StopTime;
        values["subType"] = hsd.SubType;
        values["littleHurt"] = hsd.LittleHurt;
        values["bingoHp"] = hsd.BingoHp;
        values["addSoldierAttack"] = hsd.AddSoldierAttack;
        values["delEnemyAttack"] = hsd.DelEnemyAttack;
        values["delAttack"] = hsd.DelEnemyAttack;
        values["offX"] = hsd.OffSetX;
        values["offY"] = hsd.OffSetY;
        values["delay"] = hsd.BloodDelay;
        values["buffPath"] = hsd.BuffPath;
        values["hscd"] = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(hsd.No);
        values["startPosition"] = GetHeroPos(long.Parse(heroId));
        values["endPosition"] = targetPos;
        values["endPosition0"] = targetPos;
        values["endPosition1"] = mEnemyCenter;
        values["destroyPosition"] = targetPos + new Vector3(0, 300, 0);
        values["heros"] = heros;
        values["endPositions"] = heroPos;

        Type paramType = play.GetParameters()[1].ParameterType;
        if (paramType.IsGenericType)
        {
            // One param per target cell, each with that cell alone.
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(paramType);
            for (int i = 0; i < tiles.Count; i++)
            {
                values["tile"] = tiles[i];
                values["pos"] = values["endPosition"] = tilePos[i];
                values["destroyPosition"] = tilePos[i] + new Vector3(0, 300, 0);
                values["tileList"] = new List<string> { tiles[i] };
                values["posList"] = new List<Vector3> { tilePos[i] };
                list.Add(MakeParam(paramType.GetGenericArguments()[0], values));
            }
            play.Invoke(FightEffectManager.Instance, new object[] { hsd, list });
        }
        else
        {
            values["tile"] = tiles.Count > 0 ? tiles[0] : string.Empty;
            values["pos"] = targetPos;
            values["tileList"] = tiles;
            values["tileList1"] = tiles;
            values["tileList2"] = new List<string>();
            values["tileList3"] = new List<string>();
            values["posList"] = tilePos;
            play.Invoke(FightEffectManager.Instance, new object[] { hsd, MakeParam(paramType, values) });
        }
    }

    private static object MakeParam(Type type, Dictionary<string, object> values)
    {
        object param = Activator.CreateInstance(type);
        foreach (FieldInfo field in type.GetFields())
        {
            object value;
            if (values.TryGetValue(field.Name, out value))
            {
                field.SetValue(param, value is IConvertible && field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType) : value);
            }
        }
        return param;
    }
    #endregion
}
