/*
 * Runs a ranged soldier skill against a random enemy and the grid cells around it. init picks the
 * target and turns the skill's Range offsets into a list of "row_col" cells. It packs the
 * arguments into an ArrayList on the soldier's ParamManager and plays the soldier's "attack"
 * animation. When that animation completes, the soldier goes back to the pool and
 * SoldierEffectManager is told to advance. Damage is then applied to the cell list, and a Path2
 * effect is spawned over each cell and pooled again after TimeFps2 seconds. The ArrayList slot
 * order is shared between init and onMoveAim4 and must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class effect4 : MonoBehaviour
{
    private EnemyItemModel enemy;
    private List<string> listStr = new List<string>();
    private GameObject _soldierPar;//父容器
    private CreateEffect createEffect;
    private GameObject pathModel;
    private Vector3 startPoint;
    private SoldierEffectHpManager soldierEffectHpManager;
    /// <summary>
    /// Each Awake overwrites this with the newest instance, and OnDestroy sets it back to null.
    /// </summary>
    public static effect4 s_Instance;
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
        // With no live target, the soldier is pooled and UpdateSkill is still called, the same two
        // steps the completion handler takes on the normal path.
        if (enemy == null || enemy.m_Model == null)
        {
            ClearModel(sodlierModel);
            SoldierEffectManager.s_Instance.UpdateSkill();
            return;
        }

        // Range is a comma-separated list of "row_col" offsets relative to the target cell.
        string[] str = fiveSkillData.Range.Split(',');

        // For example, a target at 2_3 with Range "0_1,1_0,-3_0" yields ["2_3","2_4","3_3"]; the
        // last offset gives row -1 and is dropped.
        List<string> pointStr = this.getAttackPoint(enemy._row, enemy._col, str);

        //终点
        Vector3 aimCenterPoint = enemy.m_Model.transform.position;
        // onMoveAim4 reads these slots by index: 0 target position, 1 soldier, 2 skill data, 3
        // attack, 4 row, 5 column, 6 cell list, 7 skill type.
        arrList.Add(aimCenterPoint);
        arrList.Add(sodlierModel);
        arrList.Add(fiveSkillData);
        arrList.Add(attack);
        arrList.Add(enemy._row);
        arrList.Add(enemy._col);
        arrList.Add(pointStr);
        arrList.Add(skillType);
        // The component is added when missing so the GetComponent calls below return it.
        if (sodlierModel.GetComponent<ParamManager>() == null)
        {
            sodlierModel.AddComponent<ParamManager>();
        }
        sodlierModel.GetComponent<ParamManager>().arrList = arrList;
        sodlierModel.GetComponent<ParamManager>().animation = sodlierModel.GetComponent<Soldier2D>();
        // AttackCompleteHandler removes this listener again, so each init call produces exactly
        // one completion callback.
        sodlierModel.GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler);

        //大炮攻击发怪兽的尾巴
        sodlierModel.GetComponent<Soldier2D>().Play("attack");


    }

    void AttackCompleteHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        // The listener is removed first so a later animation on the same pooled Soldier2D does not
        // re-enter this handler.
        soldier.RemoveEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler);
        GameObject soldierModel = soldier.gameObject;
        if (soldierModel.GetComponent<ParamManager>() != null)
        {
            ParamManager paramManager = soldierModel.GetComponent<ParamManager>();
            ArrayList arrList = paramManager.arrList;
            // The soldier is pooled before the effects start, while arrList keeps the values that
            // onMoveAim4 needs.
            this.ClearModel(soldierModel);
            SoldierEffectManager.s_Instance.UpdateSkill();
            //2d动画 炮弹飞出
            onMoveAim4(arrList);
        }

    }

    //开始移动到目标 点
    void onMoveAim4(ArrayList arrList)
    {
        Vector3 aimCenterPoint = (Vector3)arrList[0];
        GameObject _soldierPar = (GameObject)arrList[1];
        FiveEvenSkillData fiveSkillData = (FiveEvenSkillData)arrList[2];
        int attack = (int)arrList[3];
        int _row = (int)arrList[4];
        int _col = (int)arrList[5];

        List<string> pointStr = (List<string>)arrList[6];
        GameObject _soldierPar2;
        int t = int.Parse(fiveSkillData.Path2True);

        //文字表伤害值加成
        SoldierEffectHpManager.s_Instance.attackValue(attack, fiveSkillData, pointStr, 0);

        for (int i = 0; i < pointStr.Count; i++)
        {
            string[] rowAndCol = pointStr[i].Split('_');
            int row = int.Parse(rowAndCol[0]);
            int col = int.Parse(rowAndCol[1]);
            // getAttackPoint adds the centre cell without a range check, so every entry is checked
            // here against rows 0 to 3 and columns 0 to 6.
            if (row > 3 || row < 0 || col < 0 || col > 6)
            {
                continue;
            }
            Vector3 pointPos = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint(pointStr[i]);
            //偏移
            pointPos.x += fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale();
            pointPos.y += fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale();
            // The effect is parented under DDPLogic's object; int.Parse throws if Path2True is not
            // an integer string.
            _soldierPar2 = CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path2True), pointPos, fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, fiveSkillData.Fps2, "nomal");

            // Each spawned effect gets its own timer coroutine, so all of them disappear TimeFps2
            // seconds after creation.
            StartCoroutine(effectTime(fiveSkillData.TimeFps2, _soldierPar2));
        }

    }
    /// <summary>
    /// Waits the given seconds, then returns the effect to the pool instead of destroying it.
    /// </summary>
    IEnumerator effectTime(float time, GameObject m_Model)
    {
        yield return new WaitForSeconds(time);
        ClearModel(m_Model);
    }

    /// <summary>
    /// Always starts with the centre cell; offset cells outside rows 0 to 3 or columns 0 to 6 are
    /// skipped.
    /// </summary>
    List<string> getAttackPoint(int row, int col, string[] listStr)
    {
        List<string> rowParArr = new List<string>();
        int aimRow = 0;
        int aimlCol = 0;
        rowParArr.Add(row + "_" + col);
        for (int i = 0; i < listStr.Length; i++)
        {
            string[] rowAndcow = listStr[i].Split('_');
            aimRow = row + int.Parse(rowAndcow[0]);
            aimlCol = col + int.Parse(rowAndcow[1]);
            if (aimRow < 0 || aimRow > 3 || aimlCol < 0 || aimlCol > 6)
            {
                continue;
            }
            rowParArr.Add(aimRow + "_" + aimlCol);
        }
        return rowParArr;
    }
    /// <summary>
    /// Objects go back to ObjectPool for reuse rather than being destroyed.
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
