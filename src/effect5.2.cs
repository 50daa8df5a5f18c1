/*
 * Runs a column-strike soldier skill. init picks a random enemy, builds one cell group per grid
 * row covering the enemy's column and its neighbours, stores everything in the soldier's
 * ParamManager and plays "attack". When the animation completes, the soldier is pooled and a
 * projectile is spawned and tweened linearly from ground height up to the EnemyItemManager's
 * height along the enemy's x and z. Damage does not wait for the tween. A coroutine applies it to
 * all row groups after spaceTime seconds, while the tween's completion callback only pools the
 * projectile.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class effect5 : MonoBehaviour
{
    private GameObject _soldierPar;//父容器
    private CreateEffect createEffect;
    private GameObject pathModel;
    private Vector3 startPoint;
    private FiveEvenSkillData _fiveSkillData;
    public static effect5 s_Instance;
    void Awake()
    {
        s_Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    //创建子弹
    public void init(GameObject sodlierModel, FiveEvenSkillData fiveSkillData, int attack, int type)
    {
        int skillType = type;
        ArrayList arrList = new ArrayList();
        //随机敌方目标点
        EnemyItemModel enemy = EnemyItemManager.m_Instence.randomAimPoint();
        //没有敌对模型
        if (enemy == null || enemy.m_Model == null)
        {
            // With no live target, the skill manager is advanced and the soldier pooled, so the
            // caller does not wait for an animation that never starts.
            SoldierEffectManager.s_Instance.UpdateSkill();
            ClearModel(sodlierModel);
            return;
        }
        List<List<string>> pointStr = this.getAttakPoint(enemy._row, enemy._col);

        //起点
        Vector3 startCenterPoint = new Vector3(enemy.m_Model.transform.position.x, Vector3.zero.y, enemy.m_Model.transform.position.z);
        //终点
        Vector3 aimCenterPoint = new Vector3(enemy.m_Model.transform.position.x, EnemyItemManager.m_Instence.gameObject.transform.position.y, enemy.m_Model.transform.position.z);
        // Path2, timeHurtChangeHp and onMoveAim5 read these slots by index, so the order is part
        // of the contract between them.
        arrList.Add(startCenterPoint);//0
        arrList.Add(aimCenterPoint);//1
        arrList.Add(sodlierModel);//2
        arrList.Add(fiveSkillData);//3
        arrList.Add(attack);//4
        arrList.Add(enemy._row);//5
        arrList.Add(enemy._col);//6
        arrList.Add(pointStr);//7--加伤血列表
        arrList.Add(skillType);
        if (sodlierModel.GetComponent<ParamManager>() == null)
        {
            sodlierModel.AddComponent<ParamManager>();
        }
        sodlierModel.GetComponent<ParamManager>().arrList = arrList;
        sodlierModel.GetComponent<ParamManager>().animation = sodlierModel.GetComponent<Soldier2D>();
        // AttackCompleteHandler5 removes this listener, so only one completion is handled for each
        // init.
        sodlierModel.GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler5);

        //大炮攻击发怪兽的尾巴
        sodlierModel.GetComponent<Soldier2D>().Play("attack");

    }

    void AttackCompleteHandler5(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        // Removed before anything else so a reused Soldier2D does not trigger this handler on
        // later animations.
        soldier.RemoveEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler5);
        GameObject soldierModel = soldier.gameObject;
        if (soldierModel.GetComponent<ParamManager>() != null)
        {
            ParamManager paramManager = soldierModel.GetComponent<ParamManager>();
            ArrayList arrList = paramManager.arrList;
            this.ClearModel(soldierModel);
            SoldierEffectManager.s_Instance.UpdateSkill();
            //2d动画 炮弹飞出
            Path2(arrList);
        }

    }

    //开始移动到目标 点
    void Path2(ArrayList arrList)
    {
        FiveEvenSkillData _fiveSkillData = arrList[3] as FiveEvenSkillData;
        Vector3 startCenterPoint = (Vector3)arrList[0];
        Vector3 aimCenterPoint = (Vector3)arrList[1];

        //创建炮弹
        GameObject soldierEffectModel2 = CreateEffect.s_Instance.createEffect(int.Parse(_fiveSkillData.Path2True), startCenterPoint, _fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, _fiveSkillData.Fps2, "skill");
        // Slot 2 is overwritten with the projectile so that onMoveAim5 pools the projectile; the
        // soldier was already pooled in the completion handler.
        arrList[2] = soldierEffectModel2;
        // Flight time is distance divided by speed; for example, a distance of 6 at speed 3 gives
        // a linear 2-second flight.
        float time = Vector3.Distance(soldierEffectModel2.transform.position, aimCenterPoint) / _fiveSkillData.speed;

        // iTween calls onMoveAim5 by name on this.gameObject with arrList, so the method name must
        // match the string.
        iTween.MoveTo(soldierEffectModel2, iTween.Hash("time", time, "position", aimCenterPoint,
              "oncomplete", "onMoveAim5", "oncompletetarget", this.gameObject, "oncompleteparams", arrList, "easeType", iTween.EaseType.linear));
        //让炮弹飞出的时间等于爆炸时间
        StartCoroutine(timeHurtChangeHp(_fiveSkillData.spaceTime, arrList));
    }
    /// <summary>
    /// Damage is timed by spaceTime alone, independent of when the tween finishes.
    /// </summary>
    IEnumerator timeHurtChangeHp(float time, ArrayList arrList)
    {
        yield return new WaitForSeconds(time);

        FiveEvenSkillData _fiveSkillData = arrList[3] as FiveEvenSkillData;
        int attack = (int)arrList[4];
        List<List<string>> listStr = arrList[7] as List<List<string>>;
        SoldierEffectHpManager.s_Instance.attackValues(attack, _fiveSkillData, listStr);
    }

    //炮弹飞到定点再创建爆炸
    void onMoveAim5(ArrayList arrList)
    {
        GameObject soldierModel = arrList[2] as GameObject;
        //删除炮弹
        ClearModel(soldierModel);
    }


    /// <summary>
    /// For each row 0 to 3, the group holds the given column plus its neighbours that lie within
    /// columns 0 to 6. Column 3 gives "j_3","j_4","j_2", and column 6 gives only "j_6","j_5".
    /// </summary>
    List<List<string>> getAttakPoint(int row, int col)
    {
        List<List<string>> rowParArr = new List<List<string>>();

        for (int j = 0; j < 4; j++)
        {
            List<string> colParArr = new List<string>();
            colParArr.Add(j + "_" + col);
            if (col + 1 < 7)
            {
                colParArr.Add(j + "_" + (col + 1));
            }
            if (col - 1 >= 0)
            {
                colParArr.Add(j + "_" + (col - 1));
            }

            rowParArr.Add(colParArr);
        }

        // After the reverse, the row 3 group comes first and the row 0 group last.
        rowParArr.Reverse();

        return rowParArr;
    }
    /// <summary>
    /// Returns the object to ObjectPool for reuse.
    /// </summary>
    void ClearModel(GameObject m_Model)
    {
        ObjectPool.Instance.AddPool(m_Model);
    }







    void OnDestroy()
    {
        s_Instance = null;
    }
}
