using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Archer attack of the battle scene: a cleared "shootArrow" soldier shoots its hit effect at the
/// nearest live enemy of its column (else a random one) and the hit damages that cell and the
/// cells of its HitEffect Range; it shoots once per point of its combo. The static Instance is
/// set in Awake and cleared in OnDestroy.
/// </summary>
public class ShootArrowLogic : MonoBehaviour
{
    public static ShootArrowLogic Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Shoot(SoldierItemModel soldier)
    {
        if (soldier.m_Model == null || EnemyItemManager.m_Instence.fightOverIs())
        {
            return;
        }
        EnemyItemModel enemy = null;
        for (int row = 0; row < AttackSceneView.gridRow; row++)
        {
            EnemyItemModel e;
            if (EnemyItemManager.m_Instence._enemyObj.TryGetValue(row + "_" + soldier._col, out e) && e.statusMove && e.m_Model != null)
            {
                enemy = e;
            }
        }
        if (enemy == null)
        {
            enemy = EnemyItemManager.m_Instence.randomAimPoint();
        }
        soldier.animation2D.Play("attack");
        soldier.ballColor = 0;
        HitEffectInfo hit = XMLManager.getInstance().HitEffectXmlClass.GetText(soldier.GetsoldierItemInfoVo.freeType);
        if (enemy == null)
        {
            soldier.DestroyGameObject();
            return;
        }
        FightAttackSound._self.playSoundAttack(soldier);
        GameObject arrow = CreateEffect.s_Instance.createEffect(1, soldier.m_Model.transform.position, hit.effect, soldier.soldierPar, hit.hitFps);
        iTween.MoveTo(arrow, iTween.Hash("time", 0.3f, "position", enemy.m_Model.transform.position, "oncomplete", "OnArrowHit", "oncompletetarget", gameObject,
            "oncompleteparams", new object[] { soldier, enemy, arrow, hit.Range }, "easeType", iTween.EaseType.linear));
    }

    void OnArrowHit(object[] args)
    {
        SoldierItemModel soldier = (SoldierItemModel)args[0];
        EnemyItemModel enemy = (EnemyItemModel)args[1];
        ObjectPool.Instance.AddPool((GameObject)args[2]);
        List<string> cells = new List<string>();
        cells.Add(enemy._row + "_" + enemy._col);
        foreach (string offset in ((string)args[3]).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] rc = offset.Split('_');
            cells.Add((enemy._row + int.Parse(rc[0])) + "_" + (enemy._col + int.Parse(rc[1])));
        }
        SoldierItemInfoVo vo = soldier.GetsoldierItemInfoVo;
        int attack = SoldierEffectHpManager.s_Instance.getSoldierAttack(vo.type, vo.attack);
        Dictionary<string, float> add = DDPLogic.s_Instance.changeAdditionAttack(soldier.soldierPro.addAttack, soldier.soldierPro.DicaddAttackPra, attack);
        SoldierEffectHpManager.s_Instance.HurtSoloderHpMuls(soldier.mVerifyId.ToString(), string.Empty, cells, attack, vo.defmul, add, soldier.soldierPro.adddefense, vo.pausetime);
        if (--vo.combo > 0) { Shoot(soldier); return; } // one arrow per combo point
        soldier.DestroyGameObject();
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
