/*
 * Owns both sides' board tile backgrounds and is the entry point for grid effects. Awake sets the
 * static Instance, shifts the two tile groups by screen scale and indexes their sprites by
 * "row_col". ShowGrid creates a carrier GameObject holding a FightGridEffect and passes it the
 * skill data. Every 30 frames Update runs CheckTile, which stores positions of clickable enemy
 * cells and soldier cells. It also shows the enemy tile group only while the current enemy can be
 * hit or enemies are attacking.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 管理格子特效
/// </summary>
public class SoldierGridManager : ClientEventDispatcher
{
    public const string mPath = "FightSoldier/Grid/Grid";

    public const string Event_Grid_Over = "Event_Grid_Over";

    /// <summary>
    /// 单例方法
    /// </summary>
    public static SoldierGridManager Instance;

    /// <summary>
    /// 格子父级
    /// </summary>
    private GameObject parent;

    /// <summary>
    /// 格子动画使用图集
    /// </summary>
    private UIAtlas mAtlas;

    /// <summary>
    /// 我方底图
    /// </summary>
    public GameObject SoldierTile;

    /// <summary>
    /// 敌方底图
    /// </summary>
    public GameObject EnemyTile;

    /// <summary>
    /// 敌方格子
    /// </summary>
    public Dictionary<string, GameObject> mEnemyTileDic;

    /// <summary>
    /// 我方格子
    /// </summary>
    public Dictionary<string, GameObject> mSoldierTileDic;

    /// <summary>
    /// 敌方格子点击点
    /// </summary>
    public Dictionary<string, Vector3> enemyPoint = new Dictionary<string, Vector3>();

    /// <summary>
    /// 我方格子点击点
    /// </summary>
    public Dictionary<string, Vector3> soldierPoint = new Dictionary<string, Vector3>();

    /// <summary>
    /// Frame counter for the CheckTile interval MaxIndex.
    /// </summary>
    private int index;

    private int MaxIndex = 30;

    void Awake()
    {
        Instance = this;
        this.mAtlas = FightPreloadManager.Instance.GetGrid().GetComponent<UIAtlas>();
        mEnemyTileDic = new Dictionary<string, GameObject>();
        mSoldierTileDic = new Dictionary<string, GameObject>();

        //ios ipad 会自动顶上去！ 
        SoldierTile.transform.localPosition += new Vector3(0, 400 * (ScreenAutoManager.Instance.GetScale() - 1), 0);
        // The two groups move in opposite directions by 400 units per unit of scale above 1. A
        // scale of 1.1 lifts the soldier tiles by 40 and lowers the enemy tiles by 40.
        EnemyTile.transform.localPosition += new Vector3(0, 400 * (1 - ScreenAutoManager.Instance.GetScale()) , 0);
        // InitTile needs the dictionaries created just above.
        InitTile();
    }

    /// <summary>
    /// 初始化我方敌方底图格子
    /// </summary>
    private void InitTile()
    {
        //敌方
        UISprite[] uiSprites = EnemyTile.transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprites.Length; i++)
        {
            if (uiSprites[i].gameObject.name.StartsWith("EnemyTile"))
            {
                // Names are split on '_' and parts 1 and 2 form the key, so a sprite named
                // EnemyTile_2_5 is stored as 2_5. A later sprite with the same parts overwrites
                // the earlier one.
                string[] strs = uiSprites[i].gameObject.name.Split('_');
                mEnemyTileDic[strs[1] + "_" + strs[2]] = uiSprites[i].gameObject;
                // On device level 1 the tiles stay indexed but hidden.
                if (GameConfig.Instance.DeviceLevel == 1)
                {
                    uiSprites[i].gameObject.SetActive(false);
                }
            }
        }
        //我方
        UISprite[] uiSprites1 = SoldierTile.transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprites1.Length; i++)
        {
            if (uiSprites1[i].gameObject.name.StartsWith("SoldierTile"))
            {
                string[] strs = uiSprites1[i].gameObject.name.Split('_');
                mSoldierTileDic[strs[1] + "_" + strs[2]] = uiSprites1[i].gameObject;
                if (GameConfig.Instance.DeviceLevel == 1)
                {
                    uiSprites1[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 展示格子特效 隐藏和显示 格子底图
    /// </summary>
    /// <param name="tile"> 格子位置</param>
    /// <param name="row">格子行</param>
    /// <param name="col">格子列</param>
    /// <param name="type">技能类型</param>
    /// <param name="range">范围形状 名称</param>
    /// <param name="gridType">格子动画播放类型</param>
    public void ShowGrid(string tile, int row, int col, int type, string range, int gridType, string heroId, long skillNo, bool isSupportSkill, Vector3 point, int soldierType, float mul = 1f)
    {
        // The parent is fetched from FightEffectManager on first use and cached.
        if (parent == null)
        {
            parent = FightEffectManager.Instance.parent;
        }
        // Each call gets its own carrier object, which FightGridEffect destroys when its effect
        // ends.
        GameObject grid = new GameObject("Grid");
        FightGridEffect effect = grid.AddComponent<FightGridEffect>();
        effect.ShowFightGridEffect(tile, row, col, range, type, gridType, parent, mAtlas, heroId, skillNo, isSupportSkill, point, soldierType, mul);
    }

    /// <summary>
    /// 无消除，创建随机格子
    /// </summary>
    public void ShowGrid(int type, int soldierType, float mul)
    {
        if (parent == null)
        {
            parent = FightEffectManager.Instance.parent;
        }
        GameObject grid = new GameObject("Grid");
        FightGridEffect effect = grid.AddComponent<FightGridEffect>();
    }

    /// <summary>
    /// 检查所有格子状态
    /// 当鼠标再格子里面时 格子返回 鼠标到格子底图坐标点，用于技能坐标落点
    /// 否则返回 （0，0，0） 用于正常的技能
    /// </summary>
    private void CheckTile()
    {
        #region 敌方格子
        // Only bubbles in STATE_NORMAL contribute clickable enemy cells.
        List<Bubble> list = FightGameState.Instance.bubbleList.FindAll(
            delegate(Bubble b)
            {
                return b.bubbleState == Bubble.STATE_NORMAL;
            }
        );
        for (var i = 0; i < list.Count; i++) //查找正常状态的气泡
        {
            var t = list[i];
            for (var j = 0; j < FightEnemy.mAllowClickTile.Length; j++)
            {
                var z = FightEnemy.mAllowClickTile[j];
                // Each allowed offset is added to the bubble's row and column. Cells outside the
                // FightSoldierLogic bounds are skipped.
                var row = int.Parse(z.Split('_')[0]) + t.Row;
                var col = int.Parse(z.Split('_')[1]) + t.Col;

                if (row >= FightSoldierLogic.ROW_FIRST && row <= FightSoldierLogic.ROW_END && col >= FightSoldierLogic.COL_FIRST && col <= FightSoldierLogic.COL_END)
                {
                    // Keys are added or overwritten here, never removed, so a cell keeps its last
                    // recorded position after its bubble leaves.
                    if (enemyPoint.ContainsKey(row + "_" + col))
                    {
                        enemyPoint[row + "_" + col] = DDPLogic.s_Instance.objArray[row][col].m_Model.transform.position;
                    }
                    else
                    {
                        enemyPoint.Add(row + "_" + col, DDPLogic.s_Instance.objArray[row][col].m_Model.transform.position);
                    }
                }
            }
        }
        #endregion

        #region 我方格子
        // The soldier side covers every cell objArray holds.
        for (var i = 0; i < DDPLogic.s_Instance.objArray.Count; i++)
        {
            for (var j = 0; j < DDPLogic.s_Instance.objArray[i].Count; j++)
            {
                SoldierItemModel item = DDPLogic.s_Instance.objArray[i][j];
                // A cell whose soldier has left (a broken stone, a cleared soldier) waits for its refill.
                if (item.m_Model == null)
                {
                    continue;
                }
                if (soldierPoint.ContainsKey(i + "_" + j))
                {
                    soldierPoint[i + "_" + j] = item.m_Model.transform.position;
                }
                else
                {
                    soldierPoint.Add(i + "_" + j, item.m_Model.transform.position);
                }
            }
        }
        #endregion

        // Enemy tiles are visible only when a current enemy exists and either isCanColl is true or
        // enemies are attacking. In every other case they are hidden.
        if (EnemyItemManager.m_Instence != null && EnemyItemManager.m_Instence.currentEnemyModel != null)
        {
            //判断是否需要关闭 底图
            if (EnemyItemManager.m_Instence.currentEnemyModel.isCanColl() || EnemyItemManager.m_Instence.isAttacking)
            {
                EnemyTile.SetActive(true);
            }
            else
            {
                EnemyTile.SetActive(false);
            }
        }
        else
        {
            EnemyTile.SetActive(false);
        }
    }
    void Update()
    {
        index++;
        // With MaxIndex 30 the check runs on every 30th frame, so at 60 fps the stored points can
        // be up to half a second old.
        if (index >= MaxIndex)
        {
            CheckTile();
            index = 0;
        }
    }
}
