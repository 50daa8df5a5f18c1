/*
 * Plays the skill-area highlight over board cells, then fires the skill. ShowFightGridEffect
 * stores the skill data and starts one of seven coroutines chosen by gridType. Each coroutine
 * places animated grids through CreateGrid, usually one step every 0.08 s, and ends with PlayAll.
 * PlayAll restarts every placed grid and starts DelayDestroy. DelayDestroy returns the grids to
 * ObjectPool, asks FightDataService to send the hero skill and destroys this carrier object.
 * Bounds checks here use rows 0 to 3 and columns 0 to 6, and tile is a "row_col" string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 技能格子 动画 
/// </summary>
public class FightGridEffect : MonoBehaviour
{

    /// <summary>
    /// Pool key and object name for grid effects; SoldierGridManager declares the same string.
    /// </summary>
    public const string mPath = "FightSoldier/Grid/Grid";

    public const int GridType_0 = 0;
    public const int GridType_1 = 1;
    public const int GridType_2 = 2;
    public const int GridType_3 = 3;
    public const int GridType_4 = 4;
    public const int GridType_5 = 5;
    public const int GridType_6 = 6;

    private UIAtlas mAtlas;

    /// <summary>
    /// 格子出生点
    /// </summary>
    private GameObject mParent;

    /// <summary>
    /// 存放格子动画列表
    /// </summary>
    private List<GameObject> mList;

    /// <summary>
    /// 格子所在的位置行
    /// </summary>
    private int mRow;

    /// <summary>
    /// 格子所在的位置列
    /// </summary>
    private int mCol;

    /// <summary>
    /// 格子范围形状 名字
    /// </summary>
    private string mRange;

    /// <summary>
    /// 格子类型
    /// </summary>
    private int mType;

    /// <summary>
    /// 所要消灭的寄主类型q
    /// </summary>
    private int mSoldierType;

    /// <summary>
    /// 技能伤害倍数
    /// </summary>
    private float mMul;

    /// <summary>
    /// 英雄Id
    /// </summary>
    private string mHeroId;

    /// <summary>
    /// 技能ID
    /// </summary>
    private long mSkillNo;

    /// <summary>
    /// 是否是技能援助
    /// </summary>
    private bool mIsSupportSkill;

    /// <summary>
    /// 位置
    /// </summary>
    private Vector3 mPoint;

    void Start()
    {
        mAtlas = FightPreloadManager.Instance.GetGrid().GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 显示 技能格子
    /// </summary>
    /// <param name="tile">出生点</param>
    /// <param name="row">格子 行</param>
    /// <param name="col">格子 列</param>
    /// <param name="range">范围形状 名字</param>
    /// <param name="type">技能类型</param>
    public void ShowFightGridEffect(string tile, int row, int col, string range, int type, int gridType, GameObject parent, UIAtlas atlas, string heroId, long skillNo, bool isSupportSkill, Vector3 point, int soldierType, float mul)
    {
        // row and col are only stored; the coroutines take their centre from tile instead.
        mRow = row;
        mCol = col;
        mRange = range;
        mType = type;
        mSoldierType = soldierType;
        mMul = mul;

        mHeroId = heroId;
        mSkillNo = skillNo;
        mIsSupportSkill = isSupportSkill;
        mPoint = point;

        this.mAtlas = atlas;
        this.mParent = parent;
        // A fresh list is made per call, and DelayDestroy returns exactly these grids to the pool.
        mList = new List<GameObject>();

        // A gridType outside 0 to 6 starts no coroutine. Nothing is shown, no skill request is
        // sent and this object is not destroyed.
        switch (gridType)
        {
            case GridType_0: StartCoroutine(Show0(tile)); break;
            case GridType_1: StartCoroutine(Show1(tile)); break;
            case GridType_2: StartCoroutine(Show2(tile)); break;
            case GridType_3: StartCoroutine(Show3(tile)); break;
            case GridType_4: StartCoroutine(Show4(tile)); break;
            case GridType_5: StartCoroutine(Show5(tile)); break;
            case GridType_6: StartCoroutine(Show6()); break;
        }
    }

    #region 根据消除的类型,在棋盘上创建相应效果格子   

    /// <summary>
    /// -
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show0(string tile)
    {
        // Horizontal line that spreads one column further each way per step. From column 2: step 1
        // adds 1 and 3, step 2 adds 0 and 4, steps 3 and 4 add 5 and 6. At step 5 both sides are
        // off the board and the loop ends.
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        CreateGrid(row, col);
        var index = 0;
        while (true)
        {
            FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding", 0);
            yield return new WaitForSeconds(0.08f);
            index++;

            if (col - index >= 0 && col - index <= 6)
            {
                CreateGrid(row, col - index);
            }
            if (col + index >= 0 && col + index <= 6)
            {
                CreateGrid(row, col + index);
            }

            // The loop stops only once both sides are out of range, so the shorter side waits,
            // with ding and delay, for the longer one.
            if (col - index < 0 && col + index > 6)
            {
                break;
            }
        }
        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// |
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show1(string tile)
    {
        // Same spread as Show0, but up and down the column within rows 0 to 3.
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        CreateGrid(row, col);
        var index = 0;
        while (true)
        {
            FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding", 0);
            yield return new WaitForSeconds(0.08f);
            index++;

            if (row - index >= 0 && row - index <= 3)
            {
                CreateGrid(row - index, col);
            }
            if (row + index >= 0 && row + index <= 3)
            {
                CreateGrid(row + index, col);
            }

            if (row - index < 0 && row + index > 3)
            {
                break;
            }
        }
        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// 十
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show2(string tile)
    {
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        CreateGrid(row, col);
        var index = 0;
        while (true)
        {
            FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding", 0);
            yield return new WaitForSeconds(0.08f);
            index++;
            if (row - index >= 0 && row - index <= 3)
            {
                CreateGrid(row - index, col);
            }
            if (row + index >= 0 && row + index <= 3)
            {
                CreateGrid(row + index, col);
            }
            if (col - index >= 0 && col - index <= 6)
            {
                CreateGrid(row, col - index);
            }
            if (col + index >= 0 && col + index <= 6)
            {
                CreateGrid(row, col + index);
            }

            // All four arms must be past the edge, so the longest arm sets the number of steps.
            if (row - index < 0 && row + index > 3 && col - index < 0 && col + index > 6)
            {
                break;
            }
        }
        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// 田
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show3(string tile)
    {
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        CreateGrid(row, col);
        List<string> list = new List<string>();

        // Offsets of the eight neighbours, going round from (-1,-1). Cells off the board are
        // dropped before the timed loop, so a corner tile at 0_0 yields only 0_1, 1_1 and 1_0.
        string[] tiles = new string[] { "-1_-1", "-1_0", "-1_1", "0_1", "1_1", "1_0", "1_-1", "0_-1"};

        for (int i = 0; i < 8; i++)
        {
            string t = tiles[i];
            int r = int.Parse(t.Split('_')[0]);
            int c = int.Parse(t.Split('_')[1]);
            if (row + r >= 0 && row + r <= 3 && col + c >= 0 && col + c <= 6)
            {
                list.Add((row + r) + "_" + (col + c));
            }
        }

        // Each neighbour appears after its own 0.08 s wait, so a full ring of eight takes 0.64 s.
        for (int i = 0; i < list.Count; i++)
        {
            yield return new WaitForSeconds(0.08f);
            string t = list[i];
            var row1 = int.Parse(t.Split('_')[0]);
            var col1 = int.Parse(t.Split('_')[1]);
            CreateGrid(row1, col1);
        }

        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// 马
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show4(string tile)
    {
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        // Marks every cell whose ballColor matches the soldier on the tile, scanning rows 0 to 3
        // and columns 0 to 6 with a ding and a wait after each match. The centre is included
        // because it matches itself.
        SoldierItemModel soldier = DDPLogic.s_Instance.objArray[row][col];
        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < 7; j++)
            {
                SoldierItemModel t = DDPLogic.s_Instance.objArray[i][j];
                if (t.ballColor == soldier.ballColor)
                {
                    CreateGrid(i, j);
                    FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding", 0);
                    yield return new WaitForSeconds(0.08f);
                }
            }
        }
        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// X
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show5(string tile)
    {
        var row = int.Parse(tile.Split('_')[0]);
        var col = int.Parse(tile.Split('_')[1]);
        CreateGrid(row, col);

        // Three steps along both diagonals. From 1_1, step 1 adds 0_0, 0_2, 2_2 and 2_0, step 2
        // adds only 3_3 and step 3 adds nothing, but all three waits still happen.
        for (var i = 1; i < 4; i++)
        {
            yield return new WaitForSeconds(0.08f);

            var row1 = row - i;
            var col1 = col - i;
            if (row1 >= 0 && row1 <= 3 && col1 >= 0 && col1 <= 6)
            {
                CreateGrid(row1, col1);
            }

            var row2 = row - i;
            var col2 = col + i;
            if (row2 >= 0 && row2 <= 3 && col2 >= 0 && col2 <= 6)
            {
                CreateGrid(row2, col2);
            }

            var row3 = row + i;
            var col3 = col + i;
            if (row3 >= 0 && row3 <= 3 && col3 >= 0 && col3 <= 6)
            {
                CreateGrid(row3, col3);
            }

            var row4 = row + i;
            var col4 = col - i;
            if (row4 >= 0 && row4 <= 3 && col4 >= 0 && col4 <= 6)
            {
                CreateGrid(row4, col4);
            }
        }
        //播放所有的特效
        PlayAll();
    }

    /// <summary>
    /// 根据颜色
    /// </summary>
    /// <returns></returns>
    private IEnumerator Show6()
    {
        // Unlike Show4, this compares against mSoldierType and walks the board's actual size.
        // PlayAll sits inside this check, so with a null or empty board no skill request follows
        // and this object stays.
        if (DDPLogic.s_Instance.objArray != null && DDPLogic.s_Instance.objArray.Count > 0)
        {
            for (var i = 0; i < DDPLogic.s_Instance.objArray.Count; i++)
            {
                for (var j = 0; j < DDPLogic.s_Instance.objArray[i].Count; j++)
                {
                    if (DDPLogic.s_Instance.objArray[i][j].ballColor == mSoldierType)
                    {
                        FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding", 0);
                        yield return new WaitForSeconds(0.08f);
                        CreateGrid(i, j);
                    }
                }
            }
            //播放所有的特效
            PlayAll();
        }
    }

    #endregion

    /// <summary>
    /// 创建格子动画
    /// </summary>
    /// <param name="row">行</param>
    /// <param name="col">列</param>
    private void CreateGrid(int row, int col)
    {
        GameObject grid = null;
        Soldier2D soldier = null;

        // Cells with no soldier model get no grid, so shapes over such cells come out with gaps.
        SoldierItemModel model = DDPLogic.s_Instance.objArray[row][col];

        if (model == null || model.m_Model == null)
        {
            return;
        }

        // Grids returned by DelayDestroy keep the Soldier2D added below, so on reuse it is looked
        // up rather than added.
        if (ObjectPool.Instance.InPool(mPath))
        {
            grid = ObjectPool.Instance.GetPool(mPath);
            grid.transform.position = new Vector3(model.m_Model.transform.position.x, model.m_Model.transform.position.y, model.m_Model.transform.position.z + 1);
            soldier = grid.GetComponent<Soldier2D>();
        }
        else
        {
            //创建特效对象
            grid = NGUITools.AddChild(mParent);
            // The grid is named with mPath, the same string used as the pool key above.
            grid.name = mPath;
            grid.transform.position = new Vector3(model.m_Model.transform.position.x, model.m_Model.transform.position.y, model.m_Model.transform.position.z + 1);
            soldier = grid.AddComponent<Soldier2D>();

            // Two animations of 10 frames each: "nomal" loops (play count -1), and "skill" plays
            // once, then hands over to "nomal".
            FrameVO frame = new FrameVO();
            frame.FrameName = "nomal";
            frame.FramePlayNum = -1;
            frame.FrameTotalNum = 10;

            FrameVO frame2 = new FrameVO();
            frame2.FrameName = "skill";
            frame2.FramePlayNum = 1;
            frame2.FrameTotalNum = 10;
            frame2.NextFrame = "nomal";

            List<FrameVO> list = new List<FrameVO>();

            list.Add(frame);
            list.Add(frame2);

            soldier.Init(this.mAtlas, list, 10, false, 0, 0);
        }
        // Each grid starts its skill animation as soon as it is placed; PlayAll restarts them all
        // together at the end.
        soldier.Play("skill");
        this.mList.Add(grid);
    }

    /// <summary>
    /// 播放全部
    /// </summary>
    private void PlayAll()
    {
        for (var i = 0; i < mList.Count; i++)
        {
            Soldier2D soldier2D = mList[i].GetComponent<Soldier2D>();
            soldier2D.Play("skill");
        }
        StartCoroutine(DelayDestroy());
    }

    /// <summary>
    /// 延时删除
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayDestroy()
    {
        // The skill request is sent only 0.1 s after the last grid is placed. The grids go back to
        // the pool before this carrier object is destroyed.
        yield return new WaitForSeconds(0.1f);
        for (var i = 0; i < mList.Count; i++)
        {
            ObjectPool.Instance.AddPool(mList[i]);
        }
        FightDataService.Instance.HeroRequireSendSkill(mHeroId, mSkillNo, mIsSupportSkill, mPoint);
        Destroy(gameObject);
    }

    void Update()
    {
    }

}
