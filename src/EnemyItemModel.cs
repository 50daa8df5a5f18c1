using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敌人战斗类: one enemy on the enemy grid, built from its EnemyItem row. Its model is a root under
/// enemyPar scaled by ScaleX/Y/Z, holding the animated body "enemyModel", the HP/MP bar pair
/// (bars) and the buff holder EnemyPro. The MP bar charges over distancetime (plus up to random
/// seconds) and a full charge is an attack (EnemyItemManager). Boss buffs register here: a dark
/// shield absorbs hits, a dark mirror throws damage back at the hero.
/// </summary>
public class EnemyItemModel : BaseItemModel
{
    public GameObject m_Model;
    public GameObject enemyPar;
    public GameObject bars;
    public EnemyItemInfoVo enemyItemvo;
    public EnemyPro enemyPro;
    /// <summary>The model's name, the last part of its Module path; "boss_..." marks a boss model.</summary>
    public string ModelName;
    /// <summary>Alive and on the field.</summary>
    public bool statusMove = true;
    /// <summary>0 while alive, 1 once killed.</summary>
    public int mdieStatus;
    /// <summary>Attacks since the last attack-triggered skill.</summary>
    public int attackCount;

    private Soldier2D mAnimation;
    private HpMpBarControl mBars;
    private List<BaseBuff> mBaseBuffs = new List<BaseBuff>();
    private List<GameObject> mListBuf = new List<GameObject>();
    private GameObject mChangeModel;
    private float mCharge;
    private float mChargeTime;
    private float mStopTime;

    public EnemyItemModel(EnemyInfo info, GameObject par)
    {
        mModelType = GameDefine.ENEMY;
        enemyPar = par;
        enemyItemvo = new EnemyItemInfoVo(int.Parse(info.type), info.skill, info.attack, info.hp, 0, info.defence, info.time,
            info.isBoss ? 2 : 1, info.combo, info.defmul, info.distancetime, info.random, info.skillname);
        enemyItemvo.No = info.No;
        enemyItemvo.attackFps = info.attackFps;
        enemyItemvo.Fps1 = info.Fps1;
        enemyItemvo.nomalFps = info.nomalFps;
        enemyItemvo.walkFps = info.walkFps;
        enemyItemvo.speed = info.speed;
        enemyItemvo.walkSpeed = info.walkSpeed;
        enemyItemvo.InitiativeSkill = info.InitiativeSkill;
        enemyItemvo.InitiativeType = info.InitiativeType;
        enemyItemvo.InitiativeCondition_1 = info.InitiativeCondition_1;
        enemyItemvo.InitiativeCondition_2 = info.InitiativeCondition_2;
        enemyItemvo.InitiativeCondition_3 = info.InitiativeCondition_3;
        enemyItemvo.InitiativeCondition_4 = info.InitiativeCondition_4;
        enemyItemvo.InitiativeCondition_5 = info.InitiativeCondition_5;
        enemyItemvo.InitiativeCondition_6 = info.InitiativeCondition_6;
        enemyItemvo.InitiativeCondition_7 = info.InitiativeCondition_7;
        enemyItemvo.InitiativeCondition_8 = info.InitiativeCondition_8;
        enemyItemvo.InitiativeCondition_9 = info.InitiativeCondition_9;
        enemyItemvo.RGBA = info.RGBA;
        enemyItemvo.AttackRange = info.AttackRange;
        enemyItemvo.OffsetY = (int)info.OffsetY;
        enemyItemvo.ScaleX = info.ScaleX;
        enemyItemvo.ScaleY = info.ScaleY;
        enemyItemvo.ScaleZ = info.ScaleZ;
        _modelUrl = info.Module;
        ModelName = info.Module.Substring(info.Module.LastIndexOf('/') + 1);
        mChargeTime = NextChargeTime();
    }

    public Vector3 m_position
    {
        get { return m_Model.transform.position; }
    }

    /// <summary>
    /// Builds the model at pos: the body with its idle, attack and walk clips, then the bars.
    /// </summary>
    public void CreateModel(Vector3 pos)
    {
        m_Model = NGUITools.AddChild(enemyPar);
        m_Model.name = _modelUrl;
        m_Model.transform.position = pos;
        m_Model.transform.localScale = new Vector3(enemyItemvo.ScaleX, enemyItemvo.ScaleY, enemyItemvo.ScaleZ);
        enemyPro = m_Model.AddComponent<EnemyPro>();
        GameObject body = NGUITools.AddChild(m_Model);
        body.name = "enemyModel";
        mAnimation = body.AddComponent<Soldier2D>();
        List<FrameVO> frames = new List<FrameVO>();
        frames.Add(Frame("nomal", -1, 1, enemyItemvo.nomalFps, null));
        FrameVO attack = Frame("attack", 1, 6, enemyItemvo.attackFps, "nomal");
        attack.attackFree = enemyItemvo.Fps1;
        frames.Add(attack);
        frames.Add(Frame("walk", -1, 6, enemyItemvo.walkFps, null));
        mAnimation.Init(FightPreloadManager.Instance.GetAnimationAtlas(_modelUrl), frames, enemyItemvo.nomalFps, false);
        mAnimation.Play("nomal");
        bars = Object.Instantiate(FightPreloadManager.Instance.GetHpMpBars()) as GameObject;
        bars.transform.parent = m_Model.transform;
        bars.transform.localPosition = new Vector3(0, 60 + enemyItemvo.OffsetY, -1);
        bars.transform.localScale = Vector3.one;
        mBars = bars.GetComponent<HpMpBarControl>();
        mBars.living = true;
        mBars.m_HpBar.Init(enemyItemvo.maxHp, enemyItemvo.hp);
        mBars.m_MpBar.Init(100, 0);
    }

    /// <summary>
    /// Shows the body with the clips of another module (same clip names) at sprite depth.
    /// </summary>
    public void ChangeModelFun(string module, int depth)
    {
        UISprite sprite = getEnemyItemModel().GetComponent<UISprite>();
        sprite.atlas = FightPreloadManager.Instance.GetAnimationAtlas(module);
        sprite.depth = depth;
    }

    private static FrameVO Frame(string name, int playNum, int total, int rate, string next)
    {
        FrameVO vo = new FrameVO();
        vo.FrameName = name;
        vo.FramePlayNum = playNum;
        vo.FrameTotalNum = total;
        vo.FrameRate = rate;
        vo.NextFrame = next;
        return vo;
    }

    public GameObject getEnemyItemModel()
    {
        return mAnimation.gameObject;
    }

    /// <summary>The stand-in model shown while this enemy is changed (a sheep).</summary>
    public void setChangeModel(GameObject model)
    {
        mChangeModel = model;
    }

    public GameObject getChangeModel()
    {
        return mChangeModel;
    }

    #region 攻击
    private float NextChargeTime()
    {
        return enemyItemvo.distancetime + Random.Range(0f, enemyItemvo.random);
    }

    /// <summary>
    /// Advances the attack charge by dt seconds, unless the enemy is stopped; true when it is full,
    /// which starts the next charge.
    /// </summary>
    public bool Charge(float dt)
    {
        if (mStopTime > 0)
        {
            mStopTime -= dt;
            return false;
        }
        if (!CanReleaseSkill())
        {
            return false;
        }
        mCharge += dt;
        bool full = mCharge >= mChargeTime;
        if (full)
        {
            mCharge = 0;
            mChargeTime = NextChargeTime();
        }
        ShowCharge();
        return full;
    }

    private void ShowCharge()
    {
        mBars.m_MpBar.UpdateBarData(Mathf.FloorToInt(100 * mCharge / Mathf.Max(mChargeTime, 0.01f)));
    }

    public void PlayAttack()
    {
        mAnimation.Play("attack");
    }

    /// <summary>
    /// The attack interval changed (distancetime): the charge runs on against the new interval.
    /// </summary>
    public void MpChange()
    {
        mChargeTime = enemyItemvo.distancetime;
        ShowCharge();
    }

    /// <summary>
    /// Drops the attack being charged: the MP bar starts again from empty.
    /// </summary>
    public void RemoveBubbleLine()
    {
        mCharge = 0;
        ShowCharge();
    }

    /// <summary>
    /// Stops charging and skills for time seconds (a longer stop already running is kept).
    /// </summary>
    public void unAttack(float time)
    {
        mStopTime = Mathf.Max(mStopTime, time);
    }

    /// <summary>
    /// Alive, not stopped, and neither changed (buff state 2) nor being reborn (buff state 4).
    /// </summary>
    public bool CanReleaseSkill()
    {
        List<int> states = GetBaseBuffState();
        return statusMove && m_Model != null && mStopTime <= 0 && !states.Contains(2) && !states.Contains(4);
    }

    /// <summary>
    /// Whether the enemy can be hit: alive with its model shown.
    /// </summary>
    public bool isCanColl()
    {
        return statusMove && m_Model != null && m_Model.activeSelf;
    }
    #endregion

    #region 血量
    /// <summary>
    /// Shows a hit of damage over the enemy and stops its charge for pause seconds.
    /// </summary>
    public void ShowFlyingNum(int damage, float pause)
    {
        HPManager.Instance.ShowNum(-damage, m_Model.transform.position + new Vector3(0, 40, -5));
        unAttack(pause);
    }

    /// <summary>
    /// Shows HP the enemy won back.
    /// </summary>
    public void AddStealHp(int hp)
    {
        HPManager.Instance.ShowNum(hp, m_Model.transform.position + new Vector3(0, 40, -5));
    }

    /// <summary>
    /// Heals by delta, up to max HP.
    /// </summary>
    public void changeHp(int delta)
    {
        enemyItemvo.hp = Mathf.Min(enemyItemvo.maxHp, enemyItemvo.hp + delta);
        UpdateHpBarValue(enemyItemvo.hp, enemyItemvo.maxHp);
        AddStealHp(delta);
    }

    public void UpdateHpBarValue(int hp, int maxHp)
    {
        mBars.m_HpBar.Init(maxHp, hp);
        if (enemyItemvo.enemyType == 2)
        {
            BossHPControl.Instance.ChangeNPC(hp);
        }
    }

    /// <summary>
    /// A short hop, as when a summoned beast strikes.
    /// </summary>
    public void Jump()
    {
        Vector3 p = m_Model.transform.position;
        iTween.MoveTo(m_Model, iTween.Hash("path", new Vector3[] { p, p + new Vector3(0, 20, 0), p }, "time", 0.3f, "easeType", iTween.EaseType.linear));
    }
    #endregion

    #region buff
    public void AddBaseBuff(BaseBuff buff)
    {
        mBaseBuffs.Add(buff);
    }

    public void RemoveBaseBuff(BaseBuff buff)
    {
        mBaseBuffs.Remove(buff);
    }

    /// <summary>The boss buffs standing on this enemy.</summary>
    public List<BaseBuff> BaseBuffs
    {
        get { return mBaseBuffs; }
    }

    public List<int> GetBaseBuffState()
    {
        return mBaseBuffs.ConvertAll(b => b.state);
    }

    /// <summary>
    /// A dark shield (buff state 13) with hits left takes this hit instead: true then.
    /// </summary>
    public bool HasDarkShield()
    {
        BossEffectDarkShield shield = mBaseBuffs.Find(b => b.state == 13) as BossEffectDarkShield;
        if (shield == null || shield.ContinueTime <= 0)
        {
            return false;
        }
        shield.StopAttack();
        return true;
    }

    /// <summary>
    /// A dark mirror (buff state 14) throws part of damage back at the hero heroNo: true then.
    /// </summary>
    public bool HasDarkMi(int damage, int heroNo)
    {
        BossEffectDarkMi mirror = mBaseBuffs.Find(b => b.state == 14) as BossEffectDarkMi;
        if (mirror == null)
        {
            return false;
        }
        mirror.Rebound(damage, heroNo);
        return true;
    }

    /// <summary>
    /// Effect objects that sit on this enemy; they go back to the pool when it dies.
    /// </summary>
    public void AddlistBuf(GameObject go)
    {
        mListBuf.Add(go);
    }

    public void removeListBuf(GameObject go)
    {
        mListBuf.Remove(go);
    }
    #endregion

    /// <summary>
    /// Killed: leaves the field; its bars, effects and model go.
    /// </summary>
    public void Die()
    {
        statusMove = false;
        mdieStatus = 1;
        mBars.End();
        for (int i = 0; i < mListBuf.Count; i++)
        {
            ObjectPool.Instance.AddPool(mListBuf[i]);
        }
        mListBuf.Clear();
        mBaseBuffs.Clear();
        Object.Destroy(m_Model);
        m_Model = null;
    }
}
