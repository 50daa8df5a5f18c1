using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 敌人管理: runs the enemy side of a fight in FightScenes. It plays the waves of
/// XMLManager.FightLoadXml.Enemyobj in order, each announced by the wave banner: every slot of a
/// wave puts its enemy ids on the grid one after another, the next one FillTime seconds after the
/// last died (a boss covers the cells of its bosspoint). Once the attack has started
/// (enemyStartAttack) each enemy charges and, when charged, throws its hit effect at a living hero.
/// Kills are counted per enemy id (DieEnemy) and on the kill counter. The fight ends won when the
/// last wave is cleared (endless fights wait for more waves), lost when the heroes have fallen
/// and no revive is taken; the arena ends by progress (ArenaWinorLose). m_Instence is set in Awake.
/// </summary>
public class EnemyItemManager : MonoBehaviour
{
    public static EnemyItemManager m_Instence;

    public FightWinOrLoseGroup WINORLOSEGROUP;
    public RebornWindowController mReborn;
    /// <summary>The endless fight's coin and gold icons that fly to its bar.</summary>
    public FlySprites mBounty;

    /// <summary>Live enemies by cell "row_col"; a boss stands under each of its cells.</summary>
    public Dictionary<string, EnemyItemModel> _enemyObj = new Dictionary<string, EnemyItemModel>();
    public AttackSceneView _attackSceneView;
    /// <summary>Kills per enemy id.</summary>
    public Dictionary<int, int> DieEnemy = new Dictionary<int, int>();
    public bool fighOver;
    public bool mCanDrag = true;
    /// <summary>The enemy that attacked last, and whether its attack is still on its way.</summary>
    public EnemyItemModel currentEnemyModel;
    public bool isAttacking;
    public int mArenaEnemyDie;
    public int mArenaEnemyTotal;

    private class Slot
    {
        public FightPlayInfo info;
        public int next;
        public EnemyItemModel enemy;
    }

    private Dictionary<int, List<FightPlayInfo>> mWaves;
    private List<Slot> mSlots = new List<Slot>();
    private int mWave;
    private bool mAttack;
    private InitiativeEnemySkillManager mSkillManager;

    void Awake()
    {
        m_Instence = this;
        mSkillManager = gameObject.AddComponent<InitiativeEnemySkillManager>();
    }

    void Start()
    {
        _attackSceneView = new AttackSceneView(gameObject);
        mWaves = XMLManager.getInstance().FightLoadXml.Enemyobj;
        WINORLOSEGROUP.InitMessage();
        FightDataService.Instance.endFightState += OnHeroesDead;
        int type = FightProxy.Instance.FightType;
        if (type == 2)
        {
            FightProxy.Instance.JumpWave();
        }
        else if (type == 4)
        {
            foreach (List<FightPlayInfo> wave in mWaves.Values)
            {
                wave.ForEach(info => mArenaEnemyTotal += info.IDS == null ? 0 : info.IDS.FindAll(id => id != 0).Count);
            }
            TopHpInfoManager.Instance.ShowVS();
            if (FightProxy.Instance.IsRobot == 1)
            {
                TopHpInfoManager.Instance.Invoke("StartArenaFight", 2f);
            }
        }
        NextWave();
        if (type == 2 || type == 3)
        {
            enemyStartAttack();
        }
    }

    #region 波次
    /// <summary>
    /// Takes the lowest wave left and spawns it after its banner.
    /// </summary>
    void NextWave()
    {
        if (FightGameState.Instance.mIsClosed)
        {
            return;
        }
        if (fighOver)
        {
            // Waits while a revive is offered.
            Invoke("NextWave", 1f);
            return;
        }
        if (mWaves.Count == 0)
        {
            if (FightProxy.Instance.FightType == 2)
            {
                Invoke("NextWave", 1f);
            }
            else
            {
                FightOver(true);
            }
            return;
        }
        mWave = int.MaxValue;
        foreach (int no in mWaves.Keys)
        {
            mWave = Mathf.Min(mWave, no);
        }
        List<FightPlayInfo> wave = mWaves[mWave];
        mWaves.Remove(mWave);
        if (FightProxy.Instance.FightType == 2 && mWaves.Count < 50)
        {
            FightProxy.Instance.SendInfiniteEnemyReq();
        }
        TopHpInfoManager.Instance.ShowWave(mWave, delegate
        {
            mSlots.Clear();
            for (int i = 0; i < wave.Count; i++)
            {
                if (wave[i].IDS != null)
                {
                    Slot slot = new Slot();
                    slot.info = wave[i];
                    mSlots.Add(slot);
                    Spawn(slot);
                }
            }
            CheckWaveOver();
        });
    }

    /// <summary>
    /// Puts the slot's next enemy id on the grid; a slot out of ids stays empty.
    /// </summary>
    void Spawn(Slot slot)
    {
        List<int> ids = slot.info.IDS;
        while (slot.next < ids.Count && ids[slot.next] == 0)
        {
            slot.next++;
        }
        if (slot.next >= ids.Count)
        {
            slot.enemy = null;
            return;
        }
        EnemyItemModel enemy = new EnemyItemModel(XMLManager.getInstance().EnemyItemXmlClass.GetText(ids[slot.next++].ToString()), gameObject);
        string[] rc = slot.info.EnemyPostion.Split('_');
        enemy._row = int.Parse(rc[0]);
        enemy._col = int.Parse(rc[1]);
        bool boss = !string.IsNullOrEmpty(slot.info.Bosspoint);
        string[] cells = (boss ? slot.info.Bosspoint : slot.info.EnemyPostion).Split(',');
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < cells.Length; i++)
        {
            _enemyObj[cells[i]] = enemy;
            pos += _attackSceneView.getEnemyItemPoint(cells[i]) / cells.Length;
            if (boss)
            {
                _attackSceneView.BossPosition(cells[i], gameObject);
            }
        }
        enemy.CreateModel(pos);
        slot.enemy = enemy;
        if (enemy.enemyItemvo.enemyType == 2)
        {
            TopHpInfoManager.Instance.SetBossShow(true);
            BossHPControl.Instance.InitBoss(enemy.enemyItemvo.maxHp);
            if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
            {
                UserGuide.Instance.FIGHT.OnBossOnBoard();
            }
        }
        if (mAttack)
        {
            Arm(enemy);
        }
    }

    IEnumerator Refill(Slot slot)
    {
        yield return new WaitForSeconds(slot.info.FillTime);
        Spawn(slot);
        CheckWaveOver();
    }

    /// <summary>
    /// The wave is over when no slot holds an enemy or has one to come; once only, though the
    /// last enemies fall in the same frame.
    /// </summary>
    void CheckWaveOver()
    {
        if (IsInvoking("NextWave") || mSlots.Exists(s => s.enemy != null || s.next < s.info.IDS.Count))
        {
            return;
        }
        mSlots.Clear();
        Invoke("NextWave", 1f);
    }
    #endregion

    #region 攻击
    public void enemyStartAttack()
    {
        mAttack = true;
        foreach (EnemyItemModel enemy in Enemies())
        {
            Arm(enemy);
        }
    }

    /// <summary>
    /// Starts the enemy's own skill triggers (on birth and on timers).
    /// </summary>
    void Arm(EnemyItemModel enemy)
    {
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyBornSkillTrigger, enemy);
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyTimeTriggerStart, enemy);
    }

    void Update()
    {
        if (!mAttack || fighOver)
        {
            return;
        }
        foreach (EnemyItemModel enemy in Enemies())
        {
            if (enemy.Charge(Time.deltaTime))
            {
                Attack(enemy);
            }
        }
    }

    /// <summary>
    /// The enemy's hit effect (HitEffect row of its skillname) flies at a living hero; the damage
    /// lands when it arrives (SkillDie, after speed / 100 seconds).
    /// </summary>
    void Attack(EnemyItemModel enemy)
    {
        currentEnemyModel = enemy;
        isAttacking = true;
        enemy.attackCount++;
        enemy.PlayAttack();
        int hero = LivingHeroIndex();
        HitEffectInfo hit = XMLManager.getInstance().HitEffectXmlClass.GetText(enemy.enemyItemvo.skillname);
        GameObject shot = CreateEffect.s_Instance.createEffect(1, enemy.m_Model.transform.position, hit.effect, gameObject, hit.hitFps);
        FightSoundManager.Instance.PlaySound(hit.sound);
        SkillDie die = shot.GetComponent<SkillDie>();
        if (die == null)
        {
            die = shot.AddComponent<SkillDie>();
        }
        die.attack = enemy.enemyItemvo.attack;
        die.defmul = enemy.enemyItemvo.defmul;
        die.attackId = enemy.enemyItemvo.No;
        die.addAttack = enemy.enemyPro.addAttack;
        die.adddefense = enemy.enemyPro.adddefense;
        die.speed = enemy.enemyItemvo.speed;
        die.mEnemyBuf = enemy.enemyPro.GetVerifyBufInfo();
        die.attackHeroIndex = hero.ToString();
        iTween.MoveTo(shot, iTween.Hash("time", Time.timeScale * die.speed / 100f, "position", FightDataService.Instance.GetHeroPosByPosition(hero), "easeType", iTween.EaseType.linear));
        die.setTime();
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyAttackTrigger, enemy);
    }

    int LivingHeroIndex()
    {
        List<QueryHeroInfoRe> heroes = Client.Instance().Data.OutHeroInfoList;
        List<int> living = new List<int>();
        for (int i = 0; i < heroes.Count; i++)
        {
            if (!FightDataService.Instance.IsHeroDie(heroes[i].getHeroNo()))
            {
                living.Add(i);
            }
        }
        return living.Count > 0 ? living[Random.Range(0, living.Count)] : 0;
    }

    /// <summary>
    /// An enemy attack lands on the hero at heroIndex (a living one at random when empty).
    /// </summary>
    public void roleChangeHp(int attack, float defmul, string attackId, Dictionary<string, float> addAttack, Dictionary<string, float> adddefense, string enemyBuf, string skillNo, string heroIndex)
    {
        isAttacking = false;
        if (fighOver)
        {
            return;
        }
        int damage = BattleValue.Instence.enemyAttack(attack, defmul, addAttack, adddefense);
        int index = heroIndex == string.Empty ? LivingHeroIndex() : int.Parse(heroIndex);
        FightDataService.Instance.ChangeHPByHeroNo(Client.Instance().Data.OutHeroInfoList[index].getHeroNo(), -damage);
        DDPLogic.s_Instance.RedEffect.Play();
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyPlayerHpTrigger, null, _enemyObj);
    }

    /// <summary>
    /// Squad skills (type 7, 4-or-more clears) and hero skills (type 6) count toward the enemies'
    /// skills that answer them.
    /// </summary>
    public void enemyItemSkillFive(int type)
    {
        if (type == InitiativeEnemySkillManager.enemyHeroSkillTrigger)
        {
            mSkillManager.heroSkillCount++;
        }
        else
        {
            mSkillManager.soldierFiveCount++;
        }
        mSkillManager.freeQualification(type, null, _enemyObj);
    }
    #endregion

    #region 受伤与死亡
    /// <summary>
    /// A hit that leaves the enemy alive: its own-HP and HP-skill triggers.
    /// </summary>
    public void Hurt(EnemyItemModel enemy)
    {
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyHpTrigger, enemy);
        mSkillManager.freeQualification(InitiativeEnemySkillManager.enemyHpSkillTrigger, enemy);
    }

    /// <summary>
    /// Damage from a skill: a dark shield takes it, else it shows and the enemy may die.
    /// </summary>
    public void NpcChange(EnemyItemModel enemy, int damage, float pause = 0)
    {
        if (!enemy.statusMove || enemy.m_Model == null || enemy.HasDarkShield())
        {
            return;
        }
        enemy.enemyItemvo.hp -= damage;
        enemy.ShowFlyingNum(damage, pause);
        enemy.UpdateHpBarValue(enemy.enemyItemvo.hp, enemy.enemyItemvo.maxHp);
        if (enemy.enemyItemvo.hp > 0)
        {
            Hurt(enemy);
            return;
        }
        AttackEffect.m_This.awayEffect("Effect_Die", enemy.enemyPar, enemy.m_Model);
        if (enemy.enemyItemvo.enemyType == 2)
        {
            TopHpInfoManager.Instance.SetBossShow(false);
        }
        changeEnemy(enemy._row, enemy._col, enemy, false);
    }

    /// <summary>
    /// The enemy at row, col leaves the grid: killed, or with uncounted only removed. Its slot
    /// brings the next enemy after FillTime.
    /// </summary>
    public void changeEnemy(int row, int col, EnemyItemModel enemy, bool uncounted)
    {
        if (!enemy.statusMove)
        {
            return;
        }
        foreach (string cell in new List<string>(_enemyObj.Keys))
        {
            if (_enemyObj[cell] == enemy)
            {
                _enemyObj.Remove(cell);
            }
        }
        mSkillManager.timeTriggerContainer(enemy);
        enemy.Die();
        if (!uncounted)
        {
            int id = int.Parse(enemy.enemyItemvo.No);
            int kills;
            DieEnemy.TryGetValue(id, out kills);
            DieEnemy[id] = kills + 1;
            // The arena has no kill counter: its NomalInfo stays hidden, so EnemyNumLogic never wakes.
            if (EnemyNumLogic.m_self != null)
            {
                EnemyNumLogic.m_self.stratIndiMove();
            }
            if (enemy.enemyItemvo.enemyType == 2)
            {
                EnemyNumLogic.m_self._bossCount++;
            }
            if (FightProxy.Instance.FightType == 2)
            {
                FightProxy.Instance.AddWaveEnemy(mWave, id, enemy.enemyItemvo.enemyType);
                FlyBounty(enemy, _attackSceneView.getEnemyItemPoint(row + "_" + col));
            }
            else if (FightProxy.Instance.FightType == 4)
            {
                mArenaEnemyDie++;
                TopHpInfoManager.Instance.SetMySlider(mArenaEnemyDie / (float)mArenaEnemyTotal);
            }
        }
        Slot slot = mSlots.Find(s => s.enemy == enemy);
        if (slot != null)
        {
            slot.enemy = null;
            StartCoroutine(Refill(slot));
        }
    }

    /// <summary>
    /// The bounty of an enemy killed in an endless fight: each "type_price" of its BountyValue
    /// (type 1 coin, else gold) drops with Probability percent and flies from it to the bar.
    /// </summary>
    void FlyBounty(EnemyItemModel enemy, Vector3 from)
    {
        EnemyInfo info = XMLManager.Instance.EnemyItemXmlClass.GetText(enemy.enemyItemvo.No);
        foreach (string bounty in info.BountyValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] value = bounty.Split('_');
            if (Random.Range(0, 100) < int.Parse(info.Probability))
            {
                mBounty.ShowAt(int.Parse(value[0]), int.Parse(value[1]), mBounty.transform.InverseTransformPoint(from));
            }
        }
    }

    /// <summary>
    /// A live enemy at random, null when there is none.
    /// </summary>
    public EnemyItemModel randomAimPoint()
    {
        List<EnemyItemModel> list = Enemies().FindAll(e => e.isCanColl());
        return list.Count > 0 ? list[Random.Range(0, list.Count)] : null;
    }

    /// <summary>
    /// Each live enemy once (a boss stands under several cells).
    /// </summary>
    List<EnemyItemModel> Enemies()
    {
        List<EnemyItemModel> list = new List<EnemyItemModel>();
        foreach (EnemyItemModel enemy in _enemyObj.Values)
        {
            if (!list.Contains(enemy))
            {
                list.Add(enemy);
            }
        }
        return list;
    }
    #endregion

    #region 结束
    public bool fightOverIs()
    {
        return fighOver;
    }

    /// <summary>
    /// The heroes have all fallen: the arena is lost; elsewhere the enemies stop while the revive
    /// is offered (a revive clears fighOver).
    /// </summary>
    void OnHeroesDead()
    {
        if (fighOver)
        {
            return;
        }
        if (FightProxy.Instance.FightType == 4)
        {
            FightOver(false);
            return;
        }
        fighOver = true;
        mReborn.BeginReborn();
    }

    /// <summary>
    /// The arena ends: won when our progress is full, lost when the opponent's is. Only the first
    /// call counts.
    /// </summary>
    public void ArenaWinorLose(bool win)
    {
        if (!FightGameState.Instance.mIsClosed)
        {
            FightOver(win);
        }
    }

    void FightOver(bool win)
    {
        fighOver = true;
        mCanDrag = false;
        FightGameState.Instance.mIsClosed = true;
        WINORLOSEGROUP.IsWinner(win);
    }

    /// <summary>
    /// Leaving the fight: everything on the enemy side stops and goes.
    /// </summary>
    public void enemyClear()
    {
        StopAllCoroutines();
        CancelInvoke();
        mAttack = false;
        foreach (EnemyItemModel enemy in Enemies())
        {
            enemy.Die();
        }
        _enemyObj.Clear();
        mSlots.Clear();
        mSkillManager.ClearInfo();
        _attackSceneView.clearObj();
    }

    void OnDestroy()
    {
        FightDataService.Instance.endFightState -= OnHeroesDead;
        m_Instence = null;
    }
    #endregion
}
