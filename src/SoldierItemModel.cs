/*
 * Drives one soldier piece on the board. It holds the soldier's SoldierItemInfoVo, builds or
 * reuses its sprite object, and tracks the flags that control movement, checking and highlight.
 * CreateModel either takes a pooled object keyed by _modelUrl or builds a new one under soldierPar
 * with its frames and effects. DestroyGameObject resets the state and hands the object back to
 * ObjectPool. The flags are written by actionstatus, the boss-buff list and skillStatus, and
 * SetHightLight and RevertHightLight read them. The info object must be non-null before
 * CreateModel, because frame rates and soldierDie are read from it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 水晶球出兵战斗类
/// </summary>
public class SoldierItemModel : BaseItemModel
{

    #region TYPE
    /// <summary>
    /// The down, left and right values are also used as case labels in the actionstatus setter; up
    /// has the same value as its operable state 1.
    /// </summary>
    public const int up = 1;
    public const int down = 2;
    public const int left = 3;
    public const int right = 4;
    #endregion

    private const string m_ModelName = "Model/SoldierItemModel";
    private const string m_ModelAtlas = "FightSoldier/";


    /// <summary>
    /// 提示点
    /// </summary>
    private bool _inCancelArray = false;
    /// <summary>
    /// Row and column markers, cleared together with IsInCancalArray by reset().
    /// </summary>
    private bool _inRow = false;
    private bool _inCol = false;

    /// <summary>
    /// 小兵对象
    /// </summary>
    private SoldierItemInfoVo _soldierItemInfoVo = null;

    /// <summary>
    /// 小兵颜色
    /// </summary>
    public int _ballColor = 0;

    /// <summary>
    /// 水晶球状态
    /// </summary>
    private bool _soldierStatus = false;
    public GameObject m_Model = null;
    private Soldier2D _animation2D = null;
    private GameObject _soldierPar = null;
    /// <summary>
    /// Cleared again in DestroyGameObject so that a reused soldier starts unmarked.
    /// </summary>
    public bool mIsKilledBySkill = false;
    private SoldierPro _soldierPro = null;
    /// <summary>
    /// 会被BOSS技能影响的 技能列表
    /// </summary>
    private List<BaseBuff> ListBossSkill = null;
    public SoldierItemModel()
    {
        mModelType = "Soldier";


        // The as cast yields null unless the base holds a SoldierItemInfoVo, so
        // soldierItemInfoVo(value) usually supplies the info later.
        _soldierItemInfoVo = base.baseIteminfoVo() as SoldierItemInfoVo;

        mIsKilledBySkill = false;

        ListBossSkill = new List<BaseBuff>();
    }
    public bool IsInCancalArray
    {
        get
        {
            return _inCancelArray;
        }
        set
        {
            _inCancelArray = value;
        }
    }
    public bool IsInRow
    {
        get
        {
            return _inRow;
        }
        set
        {
            _inRow = value;
        }
    }
    public bool IsInCol
    {
        get
        {
            return _inCol;
        }
        set
        {
            _inCol = value;
        }
    }
    /// <summary>
    /// These flags start true. actionstatus, the buff methods and skillStatus can each switch them
    /// off.
    /// </summary>
    private bool _soldierIsCanMove = true;
    private bool _ownHeroSkill = false; // 是否可以被英雄技能影响


    private bool _MoveIs = true;
    private bool _FillMapIs = true;
    private bool _checkIs = true;

    /// <summary>
    /// Records the z shift that SetHightLight applied so RevertHightLight can undo exactly that
    /// amount; 0 means no shift is active.
    /// </summary>
    private int mWheelChangeZ = 0;
    public CancelEffect mCancelEffect;
    /// <summary>
    /// Moves the model 60 units toward negative z only when it is active, operable, movable,
    /// checkable and has a nonzero color. Pair each call with RevertHightLight: a second call
    /// shifts it another -60 while the record still says -60.
    /// </summary>
    public void SetHightLight()
    {
        if (soldierStatus == true && soldierIsCanMove == true && ballColor != 0 && checkIs == true && m_Model != null && m_Model.activeSelf)
        {
            mWheelChangeZ = -60;
            m_Model.transform.position += new Vector3(0, 0, mWheelChangeZ);
        }
    }
    /// <summary>
    /// Undoes the shift only while the same conditions still hold. DestroyGameObject zeroes the
    /// record without moving the model back.
    /// </summary>
    public void RevertHightLight()
    {
        if (soldierStatus == true && soldierIsCanMove == true && ballColor != 0 && checkIs == true && m_Model != null && m_Model.activeSelf && mWheelChangeZ != 0)
        {
            m_Model.transform.position -= new Vector3(0, 0, mWheelChangeZ);
            mWheelChangeZ = 0;
        }
    }
    public void CreateModel(Vector3 pos)
    {
        Vector3 vos = pos;
        // ObjectPool keys by object name, and new models are named _modelUrl, so reuse works only
        // while the two stay equal.
        if (ObjectPool.Instance.InPool(_modelUrl))
        {
            m_Model = ObjectPool.Instance.GetPool(_modelUrl);
            m_Model.transform.position = vos;
            // A reused object already has its components, so they are looked up through
            // ModelControl.Model instead of being added again.
            _animation2D = m_Model.GetComponent<ModelControl>().Model.GetComponent<Soldier2D>();
            _soldierPro = m_Model.GetComponent<ModelControl>().Model.GetComponent<SoldierPro>();
            // Only fighter and rideSoldier models have a walk effect, so Effect can be null here.
            if (m_Model.GetComponent<ModelControl>().Effect != null)
            {
                m_Model.GetComponent<ModelControl>().Effect.SetActive(false);
            }
            setDepth(0);

           
        }
        else
        {
            // A new model is parented to soldierPar, which must be assigned before this branch
            // runs.
            UIAtlas animAtlas = FightPreloadManager.Instance.GetAnimationAtlas(_modelUrl);
            m_Model = NGUITools.AddChild(_soldierPar);
            m_Model.name = _modelUrl;
            m_Model.transform.position = vos;
            ModelControl mc = m_Model.AddComponent<ModelControl>();
            GameObject soldier = NGUITools.AddChild(m_Model);
            soldier.name = "Soldier";
            soldier.transform.localPosition = new Vector3(0, 0, 0);
            soldier.AddComponent<BallTouch>();
            _animation2D = soldier.AddComponent<Soldier2D>();
			_soldierPro = soldier.AddComponent<SoldierPro>();
            // Five frames are always registered. Attack is the only one with a play count of 1 and
            // a NextFrame of nomal; the others use -1.
            FrameVO nomalVO = new FrameVO();
            nomalVO.FrameName = "nomal";
            nomalVO.FramePlayNum = -1;
            nomalVO.FrameTotalNum = 1;
            nomalVO.FrameRate = _soldierItemInfoVo.nomalFps;
            FrameVO nomaldieVO = new FrameVO();
            nomaldieVO.FrameName = "dienomal";
            nomaldieVO.FramePlayNum = -1;
            nomaldieVO.FrameTotalNum = 1;
            nomaldieVO.FrameRate = _soldierItemInfoVo.nomalFps;
            FrameVO attackVO = new FrameVO();
            attackVO.FrameName = "attack";
            attackVO.FramePlayNum = 1;
            attackVO.FrameTotalNum = 6;
            attackVO.attackFree = _soldierItemInfoVo.Fps1;
            attackVO.NextFrame = "nomal";
            attackVO.FrameRate = _soldierItemInfoVo.attackFps;
            FrameVO chooseVO = new FrameVO();
            chooseVO.FrameName = "choose";
            chooseVO.FramePlayNum = -1;
            chooseVO.FrameTotalNum = 6;
            chooseVO.FrameRate = _soldierItemInfoVo.nomalFps;
            FrameVO chooseDieVO = new FrameVO();
            chooseDieVO.FrameName = "diechoose";
            chooseDieVO.FramePlayNum = -1;
            chooseDieVO.FrameTotalNum = 6;
            chooseDieVO.FrameRate = _soldierItemInfoVo.nomalFps;
            List<FrameVO> FrameVOList = new List<FrameVO>();
            FrameVOList.Add(nomalVO);
            FrameVOList.Add(nomaldieVO);
            FrameVOList.Add(attackVO);
            FrameVOList.Add(chooseVO);
            FrameVOList.Add(chooseDieVO);
            // Only these two skills get a walk animation and the walk effect child. For other
            // soldiers mc.Effect stays unset, which the pooled branch checks for.
            if (_soldierItemInfoVo._skill == "fighter" || _soldierItemInfoVo._skill == "rideSoldier")
            {
                FrameVO walkVO = new FrameVO();
                walkVO.FrameName = "walk";
                walkVO.FramePlayNum = -1;
                walkVO.FrameTotalNum = 6;
                walkVO.FrameRate = _soldierItemInfoVo.walkFps;
                FrameVOList.Add(walkVO);

                //小跑步 特效
                Soldier2D Effect2D = null;
                UIAtlas Effectatlas = FightPreloadManager.Instance.GetEffectSoldier().GetComponent<UIAtlas>();
                GameObject Eff = NGUITools.AddChild(m_Model);
                Eff.transform.localPosition = new Vector3(0, -40, 1);
                Eff.name = "Effect";
                Effect2D = Eff.AddComponent<Soldier2D>();

                FrameVO EffWalk = new FrameVO();
                EffWalk.FrameName = "walk";
                EffWalk.FramePlayNum = -1;
                EffWalk.FrameTotalNum = 10;
                List<FrameVO> EffectWalkVO = new List<FrameVO>();
                EffectWalkVO.Add(EffWalk);
                Effect2D.Init(Effectatlas, EffectWalkVO, 10, false);
                Effect2D.Play("walk");
                mc.Effect = Eff;
                // The effect starts its walk animation and is then hidden, so other code only
                // needs to activate it.
                Eff.SetActive(false);
            }

            // Initialised with nomalFps as the base rate after every frame has been added to the
            // list.
            _animation2D.Init(animAtlas, FrameVOList, _soldierItemInfoVo.nomalFps, false);
            _animation2D.AddTouch(0, 0, 1, 1);

            //特效
            Soldier2D mEffect2D = null;
            // The ring effect is built the same way, stored as mc.Ring and left hidden.
            UIAtlas mAtlas = FightPreloadManager.Instance.GetRing_Soldier().GetComponent<UIAtlas>();
            GameObject mEffectObj = NGUITools.AddChild(m_Model);
            mEffectObj.transform.localPosition = new Vector3(0, -30, 1);
            mEffectObj.name = "Ring";
            mEffect2D = mEffectObj.AddComponent<Soldier2D>();
            FrameVO mEffectWalk = new FrameVO();
            mEffectWalk.FrameName = "good";
            mEffectWalk.FramePlayNum = -1;
            mEffectWalk.FrameTotalNum = 10;
            List<FrameVO> mEffectWalkVO = new List<FrameVO>();
            mEffectWalkVO.Add(mEffectWalk);
            mEffect2D.Init(mAtlas, mEffectWalkVO, 10, false);
            mEffect2D.Play("good");
            mc.Model = soldier;
            mc.Ring = mEffectObj;


            mEffectObj.GetComponent<UISprite>().MakePixelPerfect();
            mEffectObj.SetActive(false);
        }
        setDepth(0);
        // The starting frame follows soldierDie, so a reused soldier keeps the look it had when it
        // left the pool.
        if (_soldierItemInfoVo.soldierDie == true)
        {
            _animation2D.Play("dienomal");
        }
        else
        {
            _animation2D.Play("nomal");
        }
    }


    /// <summary>
    /// Flips soldierDie and swaps the current frame between its live and dead forms. For example,
    /// with soldierDie false and frame choose, it plays diechoose and sets soldierDie true. During
    /// attack or walk the frame is kept, but the flag still flips.
    /// </summary>
    public void SetDie(bool b)
    {
        if (m_Model == null)
            return;

        Soldier2D anim = m_Model.GetComponent<ModelControl>().Model.GetComponent<Soldier2D>();
        if (_soldierItemInfoVo.soldierDie == true)
        {
            if (anim.CurrentFrame == "dienomal")
                anim.Play("nomal");
            else if (anim.CurrentFrame == "diechoose")
                anim.Play("choose");
            _soldierItemInfoVo.soldierDie = false;
        }
        else
        {
            if (anim.CurrentFrame == "nomal")
                anim.Play("dienomal");
            else if (anim.CurrentFrame == "choose")
                anim.Play("diechoose");
            _soldierItemInfoVo.soldierDie = true;
        }
    }

    public SoldierItemInfoVo GetsoldierItemInfoVo
    {
        get
        {
            return _soldierItemInfoVo;
        }
    }

    /// <summary>
    /// Sets the info on this object and on the base, then copies ballColor once. Later changes to
    /// the info's ballColor are not mirrored here.
    /// </summary>
    public void soldierItemInfoVo(SoldierItemInfoVo value)
    {
        _soldierItemInfoVo = null;
        _soldierItemInfoVo = value;
        base.baseIteminfoVo(value);

        _ballColor = _soldierItemInfoVo.ballColor;
    }
    /// <summary>
    /// Starts at -1, so both status flags begin false until the setter runs.
    /// </summary>
    private int _actionstatus = -1; //操作类型状态 1为可操作 -1 已登出
    private float dragSensitive = 0.5f;
    public int actionstatus
    {
        get
        {
            return _actionstatus;
        }
        set
        {
            _actionstatus = value;
            // 1 makes the soldier active and movable. -1, 2, 3, 4 and 5 make it inactive and
            // immovable. Any other value is stored but leaves both flags untouched.
            switch (value)
            {
                case 1:
                    _soldierStatus = true;
                    _soldierIsCanMove = true;
                    break;
                case -1:
                    _soldierStatus = false;
                    _soldierIsCanMove = false;
                    break;
                case down:
                    _soldierStatus = false;
                    _soldierIsCanMove = false;
                    break;
                case 5:
                    _soldierStatus = false;
                    _soldierIsCanMove = false;
                    break;
                case left:
                    _soldierStatus = false;
                    _soldierIsCanMove = false;
                    break;
                case right:
                    _soldierStatus = false;
                    _soldierIsCanMove = false;
                    break;
            }
        }
    }
    //是否有boss技能的影响
    public List<Transform> HasBuff(int skillId)
    {
        // Collects the transform of every buff whose skillId matches; the list is empty when none
        // match.
        List<Transform> liPos = new List<Transform>();
        for (int i = 0; i < ListBossSkill.Count; i++)
        {
            BaseBuff bb = ListBossSkill[i];
            if (bb.skillId == skillId)
            {
                liPos.Add(bb.transform);
            }
        }
        return liPos;
    }
    //去除技能buff
    public void DispelBuff(int skillId)
    {
        // Removes and destroys the first match, then calls itself until none are left. Two buffs
        // with the same id take two removals and one final empty pass. Unlike RemoveBossBuff, it
        // does not recompute the flags.
        bool bl = false;
        int index = 0;
        for (int i = 0; i < ListBossSkill.Count; i++)
        {
            BaseBuff bb = ListBossSkill[i];
            if (bb.skillId == skillId)
            {
                bl = true;
                index = i;
                break;
            }
        }
        if (bl)
        {
            BaseBuff bbc = ListBossSkill[index];
            ListBossSkill.RemoveAt(index);
            bbc.Destroy();
            DispelBuff(skillId);
        }
    }
    //清理boss的技能列表
    public void ClearBossBuffSkill()
    {
        // Destroys only active buffs, then empties the list. The flags are left as they were.
        for (int i = 0; i < ListBossSkill.Count; i++)
        {
            BaseBuff b = ListBossSkill[i];
            if (b.gameObject.activeSelf && b.gameObject != null)
            {
                b.Destroy();
            }
        }
        ListBossSkill.Clear();
    }
    //移除一个Buff
    public void RemoveBossBuff(BaseBuff bb)
    {
        // When the last buff goes, all three flags become true again. Otherwise the remaining
        // buffs are replayed, and that replay can only turn flags off. Example: with buffs in
        // states 3 and 10, removing the 3 buff leaves _checkIs false, because nothing here sets it
        // back to true.
        if (ListBossSkill.Contains(bb))
        {
            ListBossSkill.Remove(bb);
        }
        if (ListBossSkill.Count == 0)
        {
            _checkIs = true;
            _MoveIs = true;
            _soldierIsCanMove = true;
            return;
        }

        for (int i = 0; i < ListBossSkill.Count; i++)
        {
            switch (ListBossSkill[i].state)
            {
                case 2:
                    _checkIs = false;
                    break;
                case 3:
                    _MoveIs = false;
                    _checkIs = false;
                    break;
                case 10:
                    _MoveIs = false;
                    break;
                case 11:
                    _soldierIsCanMove = false;
                    break;
            }
        }
    }
    //添加一个技能Buff
    public void AddBossBuff(BaseBuff bb)
    {
        // Replays every buff in the list, including the new one. State 2 blocks checking, 3 blocks
        // moving and checking, 10 blocks moving, and 11 clears _soldierIsCanMove.
        ListBossSkill.Add(bb);
        for (int i = 0; i < ListBossSkill.Count; i++)
        {
            switch (ListBossSkill[i].state)
            {
                case 2:
                    _checkIs = false;
                    break;
                case 3:
                    _MoveIs = false;
                    _checkIs = false;
                    break;
                case 10:
                    _MoveIs = false;
                    break;
                case 11:
                    _soldierIsCanMove = false;
                    break;
            }
        }
    }

    /// <summary>
    /// True only while no boss buff is attached, so a soldier carries at most one unless callers
    /// skip this check.
    /// </summary>
    public bool CanAddBuff()
    {
        bool bl = true;
        if (ListBossSkill.Count > 0)
        {
            bl = false;
        }
        return bl;
    }
    #region 属性
    public bool MoveIs
    {
        get
        {
            return _MoveIs;
        }
        set
        {
            _MoveIs = value;
        }
    }
    public bool FillMapIs
    {
        get
        {
            return _FillMapIs;
        }
        set
        {
            _FillMapIs = value;
        }
    }
    public bool checkIs
    {
        get
        {
            return _checkIs;
        }
        set
        {
            _checkIs = value;
        }
    }
    public bool soldierIsCanMove
    {
        get
        {
            return _soldierIsCanMove;
        }
        set
        {
            _soldierIsCanMove = value;
        }
    }
    public bool soldierStatus
    {
        get
        {
            return _soldierStatus;
        }
        set
        {
            _soldierStatus = value;
        }
    }
    public int ballColor
    {
        get
        {
            return _ballColor;
        }
        set
        {
            _ballColor = value;
        }
    }
    public GameObject soldierPar
    {
        get
        {
            return _soldierPar;
        }
        set
        {
            _soldierPar = value;
        }
    }
    #endregion
    /// <summary>
    /// Runs the base reset first, then clears the row, column and cancel markers.
    /// </summary>
    public override void reset()
    {
        base.reset();
        IsInRow = false;
        IsInCol = false;
        IsInCancalArray = false;
    }
    public Soldier2D animation2D
    {
        get
        {
            return _animation2D;
        }
    }
    private string _attactName = string.Empty;
    /// <summary>
    /// Starts at 1 and is set to 0 when the model is handed back to the pool.
    /// </summary>
    public short mVerifyId = 1;
    public string attactName
    {
        get
        {
            return _attactName;
        }
        set
        {
            _attactName = value;
        }
    }

    public bool ownHeroSkill
    {
        get
        {
            return _ownHeroSkill;
        }
        set
        {
            _ownHeroSkill = value;
        }
    }

    /// <summary>
    /// Requires CreateModel to have run, because animation2D is dereferenced. Setting actionstatus
    /// to 1 makes the soldier active and movable again. The model is returned to ObjectPool, which
    /// deactivates it, before the reference is dropped. _animation2D and _soldierPro stay set.
    /// </summary>
    public void DestroyGameObject()
    {
        mWheelChangeZ = 0;
        actionstatus = 1;
        mIsKilledBySkill = false;
        animation2D.RevertFrameRate();
        _ownHeroSkill = false;

        if (mCancelEffect != null)
        {
            mCancelEffect.Destroy();
            mCancelEffect = null;
        }

        if (_soldierPro != null)
        {
            _soldierPro.ClearPro();
        }
        if (m_Model != null)
        {
            ObjectPool.Instance.AddPool(m_Model);
        }
        mVerifyId = 0;
        m_Model = null;
    }

    public SoldierPro soldierPro
	{
		get{return _soldierPro;}
	}

    /// <summary>
    /// 通过技能改变小兵状态
    /// </summary>
    /// <param name="type">技能ID</param>
    /// <param name="Is">状态</param>
    public void skillStatus(int type, bool Is)
    {
        // 10001 sets moving and checking, 10002 moving, 10003 checking, and 10004 the movable
        // flag. Any other id changes nothing.
        switch (type)
        {
            case 10001:
                MoveIs = Is;
                checkIs = Is;
                break;
            case 10002:
                MoveIs = Is;
                break;
            case 10003:
                checkIs = Is;
                break;
            case 10004:
                _soldierIsCanMove = Is;
                break;
        }
    }

    /// <summary>
    /// Needs m_Model with a ModelControl whose Model carries a UISprite; the new depth is written
    /// straight into that sprite.
    /// </summary>
    public void setDepth(int value)
    {
        GameObject model = m_Model.GetComponent<ModelControl>().Model;
        UISprite sprite = model.GetComponent<UISprite>();
        sprite.depth = value;
    }
}
