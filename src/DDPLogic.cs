/*
 * Runs a 4-row by 7-column match board of soldier pieces. It builds the grid from a formation's
 * color array and lets the player swap neighbours by drag, by two clicks, or, in cancel type 2, by
 * a wheel press. Each swap is animated with iTween, and the formation is then asked whether any
 * group can be cleared. Cleared groups update combo counters, queue four- and five-match buffs and
 * start skills; columns then collapse toward row 0 and new pieces from the ball queue slide in.
 * objArray holds the live pieces as [row][col] and is kept in step with each piece's _row/_col,
 * while `changing`, the "changed" event and OnMoveObjectList order the swap, check and refill
 * phases.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//使用消除方块
public class DDPLogic : ClientEventDispatcher
{
    /// <summary>
    /// When true, Update calls HitOne every frame, so the board swaps pieces by itself whenever a
    /// matching swap exists.
    /// </summary>
    public bool DebugMode;

    /// <summary>
    /// Created in Init. It owns the color array, the cancelArray of matched pieces and the searches
    /// for matches, possible moves and wheel selections that checkMap and cancelBlock rely on.
    /// </summary>
    public SoldierFormation map = null;
    /// <summary>
    /// Color id per cell as [row][col], read by drawMap. After a reshuffle in checkMap it is
    /// replaced with map.mapArray.
    /// </summary>
    public List<List<int>> mapArray;


    /// <summary>
    /// This component's own GameObject. It is the parent for every created piece and for the click
    /// effect.
    /// </summary>
    public GameObject _gameObject;

    /// <summary>
    /// Set when a swap starts and cleared when the swap's check finishes or the swap-back lands.
    /// While true, new swaps are refused and checkMap will not reshuffle.
    /// </summary>
    bool changing = false;
    /// <summary>
    /// Counts finished tweens of the current swap; changeBlock resets it to 0 and
    /// changeMoveComplete acts on the second completion.
    /// </summary>
    int _changeCount = 0;

    /// <summary>
    /// Assigned in Start and set back to null in OnDestroy.
    /// </summary>
    public static DDPLogic s_Instance;

    public GameObject BackScene;

    public Shake SceneShake;

    public GameObject RedScene;

    public InjureEffect RedEffect;

    /// <summary>
    /// FixedUpdate's periodic board check runs only while this is true; this class only reads it.
    /// </summary>
    public bool isOnMove = false;

    /// <summary>
    /// Used by bigSkillFun to clear a whole row or column when a piece carrying a cancel buff is
    /// matched.
    /// </summary>
    public CancelBlockLogic cancelBlockLogic;

    bool drawMapIs = false;

    public bool _ExitFight;

    /// <summary>
    /// Callback invoked by doCheck after a player swap has produced a clear.
    /// </summary>
    public DoCancelOperation DCO;

    /// <summary>
    /// Time.time of the previous clear, compared in bigSkillFun against the combo window.
    /// </summary>
    float lastCancelTime;

    /// <summary>
    /// Incremented once for every active piece removed in cancelBlock, so a three-match adds 3.
    /// </summary>
    public int CancelBallNum;
    /// <summary>
    /// Current combo chain length. It is 0 before the first clear, then kept at 1 or more by
    /// bigSkillFun and HideCombo.
    /// </summary>
    public int CancelCombo;
    /// <summary>
    /// Highest CancelCombo reached in this fight.
    /// </summary>
    public int MaxCancelCombo;
    /// <summary>
    /// Counts four-long groups whose first piece does not belong to a dead hero.
    /// </summary>
    public int FourCancelNum;
    /// <summary>
    /// Counts five-or-longer groups whose first piece does not belong to a dead hero.
    /// </summary>
    public int FiveCancelNum;
    public int BigSkillNum;

    public GameObject WheelCheck;

    /// <summary>
    /// Cancel-effect prefab loaded in Start. onMoveComplete instantiates it when the object pool
    /// has none ready.
    /// </summary>
    UnityEngine.Object mCancelEffect;

    public delegate void DoCancelOperation();
    /// <summary>
    /// Static gate checked by HitOne; Start resets it to true.
    /// </summary>
    public static bool HitOneIs = true;
    /// <summary>
    /// Static gate checked by FixedUpdate; Start resets it to true.
    /// </summary>
    public static bool fightStopIs = true;

    //当前行列
    private List<List<SoldierItemModel>> colTemp = new List<List<SoldierItemModel>>();
    /// <summary>
    /// Scratch group lists for CheckSwip; both are cleared before each check.
    /// </summary>
    private List<List<SoldierItemModel>> rowTemp = new List<List<SoldierItemModel>>();
    /// <summary>
    /// Overwritten in Init from the scene reference point. OnClickBubble uses it to turn a world
    /// click into a cell.
    /// </summary>
    private float offsetX = -270;
    /// <summary>
    /// Overwritten in Init from the UI camera, at 40% of screen height.
    /// </summary>
    private float offsetY = -350;

    //存放兵兵的数组
    public List<List<SoldierItemModel>> objArray = new List<List<SoldierItemModel>>();
    /// <summary>
    /// Balls for a reshuffled board. checkMap clears it before map.cutCard and drawMap type 2 reads
    /// it as [row][col].
    /// </summary>
    public List<List<FightBallRe>> objFightBallRe = new List<List<FightBallRe>>();

    /// <summary>
    /// World position of each piece when the board was first drawn, keyed "row_col". A key is only
    /// added if it is absent, so a redraw keeps the first position.
    /// </summary>
    private Dictionary<string, Vector3> arrPos = new Dictionary<string, Vector3>();

    //更新限制
    private int updateLimit = 20;

    /// <summary>
    /// Physics-tick counter used by FixedUpdate to space out board checks.
    /// </summary>
    private int valueInt = 0;

    /// <summary>
    /// Damage multiplier for the current combo, read from the combo config in bigSkillFun.
    /// </summary>
    public float ComboAttack = 1f;

    /// <summary>
    /// Pending buffs as "kind_row_col", where kind 1 comes from a four-match and kind 2 from a
    /// five-or-more match. onMoveComplete attaches a CancelEffect of that kind to the piece that
    /// lands on the cell and removes the entry.
    /// </summary>
    List<string> CancelBuffList = new List<string>();

    string[] Marks = new string[] { "", "@[1]-", "@[2]-", "@[3]-", "", "@[4]-" };
    string mapSource = "";

    /// <summary>
    /// Pieces whose refill tween has not finished. checkMap runs when the last one lands, and wheel
    /// presses are ignored while any remain.
    /// </summary>
    List<SoldierItemModel> OnMoveObjectList = new List<SoldierItemModel>();

    /// <summary>
    /// Resources path of the cancel-effect prefab. It is also the ObjectPool key and the name given
    /// to new instances.
    /// </summary>
    string CancelEffectPath = "Prefab/CancelEffect/CancelEffect";

    /// <summary>
    /// Debug autoplay hook, called from Update each frame.
    /// </summary>
    private void UpdateDebug()
    {
        if (!DebugMode)
        {
            return;
        }
        HitOne();
    }

    //自动寻找一对可交换并能消除的兵兵
    public void HitOne()
    {
        // Scans cells row by row and performs the first swap found, to the right (direction 4) or
        // downward (direction 2), that would make a line of three. It returns after one swap. The
        // objArray.Count check skips every cell until the board has been drawn.
        if (EnemyItemManager.m_Instence.fightOverIs())
        {
            return;
        }
        if (!HitOneIs)
        {
            return;
        }
        for (int row = 0; row < 4; row++)
        {
            for (int col = 0; col < 7; col++)
            {
                if (objArray.Count < 4)
                {
                    continue;
                }
                SoldierItemModel soldier = objArray[row][col];
                if (CheckRight(soldier))
                {
                    swipSoldier(soldier, 4);
                    return;
                }
                if (CheckDown(soldier))
                {
                    swipSoldier(soldier, 2);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Tests whether swapping sim with its right neighbour makes a line of three. Both pieces must
    /// be idle, movable and visible, and must have different colors. Each piece's color is then
    /// checked at the other's cell, counting same-color neighbours away from the swap: at least 2
    /// plus the moved piece makes 3. Example: row colors A A B A at cols 0..3 with sim at col 2 and
    /// its right neighbour A at col 3 gives CheckLeftForValue = 2 (cols 1 and 0), so the result is
    /// true.
    /// </summary>
    private bool CheckRight(SoldierItemModel sim)
    {
        SoldierItemModel right = getSoldierByDirection(sim, 4);
        if (sim.IsInCancalArray || !sim.soldierIsCanMove || !sim.soldierStatus || sim.m_Model == null
            || !sim.m_Model.activeSelf || !sim.MoveIs || !sim.FillMapIs || !sim.checkIs)
        {
            return false;
        }
        if (right == null || right.IsInCancalArray || !right.soldierIsCanMove || !right.soldierStatus || right.m_Model == null
            || !right.m_Model.activeSelf || !right.MoveIs || !right.FillMapIs || !right.checkIs)
        {
            return false;
        }
        if (sim._ballColor == right._ballColor)
        {
            return false;
        }
        //右边的兵移到当前位置
        if (CheckLeftForValue(sim._row, sim._col, right._ballColor, 7) >= 2)
        {
            return true;
        }
        if (CheckUpForValue(sim._row, sim._col, right._ballColor, 4) + CheckDownForValue(sim._row, sim._col, right._ballColor, 4) >= 2)
        {
            return true;
        }
        //当前的兵移到右边位置
        if (CheckRightForValue(right._row, right._col, sim._ballColor, 7) >= 2)
        {
            return true;
        }
        if (CheckUpForValue(right._row, right._col, sim._ballColor, 4) + CheckDownForValue(right._row, right._col, sim._ballColor, 4) >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as CheckRight for a swap with the piece below (row + 1). The row check sums the
    /// left and right runs, and the vertical check looks only away from the partner.
    /// </summary>
    private bool CheckDown(SoldierItemModel sim)
    {
        SoldierItemModel down = getSoldierByDirection(sim, 2);
        if (sim.IsInCancalArray || !sim.soldierIsCanMove || !sim.soldierStatus || sim.m_Model == null
            || !sim.m_Model.activeSelf || !sim.MoveIs || !sim.FillMapIs || !sim.checkIs)
        {
            return false;
        }
        if (down == null || down.IsInCancalArray || !down.soldierIsCanMove || !down.soldierStatus || down.m_Model == null
            || !down.m_Model.activeSelf || !down.MoveIs || !down.FillMapIs || !down.checkIs)
        {
            return false;
        }
        //下边的兵移到当前位置
        if (CheckLeftForValue(sim._row, sim._col, down._ballColor, 7) + CheckRightForValue(sim._row, sim._col, down._ballColor, 7) >= 2)
        {
            return true;
        }
        if (CheckUpForValue(sim._row, sim._col, down._ballColor, 4) >= 2)
        {
            return true;
        }
        //当前的兵移到下边位置
        if (CheckLeftForValue(down._row, down._col, sim._ballColor, 7) + CheckRightForValue(down._row, down._col, sim._ballColor, 7) >= 2)
        {
            return true;
        }
        if (CheckDownForValue(down._row, down._col, sim._ballColor, 4) >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts consecutive same-color pieces going to lower row numbers, stopping at the first miss,
    /// with at most num - 1 steps. For example, num 4 looks at up to 3 cells. The three sibling
    /// methods do the same toward increasing rows, decreasing columns and increasing columns.
    /// </summary>
    private int CheckUpForValue(int row, int col, int color, int num)
    {
        int count = 0;
        for (int step = 1; step < num; step++)
        {
            if (!CheckSame(row - step, col, color))
            {
                break;
            }
            count++;
        }
        return count;
    }

    private int CheckDownForValue(int row, int col, int color, int num)
    {
        int count = 0;
        for (int step = 1; step < num; step++)
        {
            if (!CheckSame(row + step, col, color))
            {
                break;
            }
            count++;
        }
        return count;
    }

    private int CheckLeftForValue(int row, int col, int color, int num)
    {
        int count = 0;
        for (int step = 1; step < num; step++)
        {
            if (!CheckSame(row, col - step, color))
            {
                break;
            }
            count++;
        }
        return count;
    }

    private int CheckRightForValue(int row, int col, int color, int num)
    {
        int count = 0;
        for (int step = 1; step < num; step++)
        {
            if (!CheckSame(row, col + step, color))
            {
                break;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Off-board cells return false, so runs stop at the board edge. Pieces being cleared, locked,
    /// hidden or with checkIs false never count. Unlike the checks on the swapped pieces, MoveIs
    /// and FillMapIs are not required here.
    /// </summary>
    private bool CheckSame(int row, int col, int color)
    {
        if (row < 0 || row >= 4 || col < 0 || col >= 7)
        {
            return false;
        }
        SoldierItemModel soldier = objArray[row][col];
        if (soldier.IsInCancalArray || !soldier.soldierIsCanMove || !soldier.soldierStatus || soldier.m_Model == null
            || !soldier.m_Model.activeSelf || !soldier.checkIs)
        {
            return false;
        }
        return soldier._ballColor == color;
    }

    /// <summary>
    /// Tests a hypothetical swap without moving anything: second is tried at first's cell, then
    /// first at second's cell. The second CheckItem only runs when the first finds nothing, so the
    /// returned count of collected groups is 1 or 0.
    /// </summary>
    private int CheckSwip(int row_a, int col_a, int row_b, int col_b)
    {
        SoldierItemModel first = objArray[row_a][col_a];
        SoldierItemModel second = objArray[row_b][col_b];
        if (!first.soldierStatus || !first.soldierIsCanMove || !first.m_Model.activeSelf
            || !second.soldierStatus || !second.soldierIsCanMove || !second.m_Model.activeSelf || !second.MoveIs)
        {
            return 0;
        }
        colTemp.Clear();
        rowTemp.Clear();
        if (CheckItem(4, 7, row_a, col_a, second, objArray, ref rowTemp, ref colTemp)
            || CheckItem(4, 7, row_b, col_b, first, objArray, ref rowTemp, ref colTemp))
        {
            if (rowTemp.Count >= 1)
            {
                return rowTemp.Count;
            }
            if (colTemp.Count >= 1)
            {
                return colTemp.Count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds a run that starts at sim and extends only rightward or downward, so sim must be the
    /// leftmost or topmost member. The horizontal run is tried first and a found run returns at
    /// once. IsInRow and IsInCol keep a piece from starting a second run in the same direction, and
    /// p_Col &gt; i_Col + 1 requires at least one cell beyond the start.
    /// </summary>
    private bool CheckItem(int p_Row, int p_Col, int i_Row, int i_Col, SoldierItemModel sim, List<List<SoldierItemModel>> p_Map,
        ref List<List<SoldierItemModel>> rowSkill, ref List<List<SoldierItemModel>> colSkill)
    {
        if (sim == null || sim.IsInCancalArray || !sim.soldierStatus || !sim.soldierIsCanMove || sim._ballColor == 0 || !sim.checkIs)
        {
            return false;
        }
        //水平方向
        if (!sim.IsInRow && p_Col > i_Col + 1)
        {
            List<SoldierItemModel> rowList = new List<SoldierItemModel>();
            rowList.Add(sim);
            MarkItem(p_Row, p_Col, i_Row, i_Col + 1, true, sim._ballColor, p_Map, ref rowList);
            if (rowList.Count >= 3)
            {
                for (int i = 0; i < rowList.Count; i++)
                {
                    rowList[i].IsInRow = true;
                }
                rowSkill.Add(rowList);
                return true;
            }
        }
        //垂直方向
        if (!sim.IsInCol && p_Row > i_Row + 1)
        {
            List<SoldierItemModel> colList = new List<SoldierItemModel>();
            colList.Add(sim);
            MarkItem(p_Row, p_Col, i_Row + 1, i_Col, false, sim._ballColor, p_Map, ref colList);
            if (colList.Count >= 3)
            {
                for (int i = 0; i < colList.Count; i++)
                {
                    colList[i].IsInCol = true;
                }
                colSkill.Add(colList);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recursively appends consecutive cells of color `type` from (i_Row, i_Col) onward, stopping
    /// at the board bound, at an unfit piece or at another color. Example: row colors A A A B with
    /// sim at col 0 gives calls at cols 1 and 2 that add pieces and col 3 that stops, so the list
    /// holds 3.
    /// </summary>
    private void MarkItem(int p_Row, int p_Col, int i_Row, int i_Col, bool isCheckRow, int type, List<List<SoldierItemModel>> p_Map, ref List<SoldierItemModel> result)
    {
        if (p_Row - i_Row <= 0 || p_Col - i_Col <= 0)
        {
            return;
        }
        SoldierItemModel item = p_Map[i_Row][i_Col];
        if (item == null || item.IsInCancalArray || !item.soldierStatus || !item.soldierIsCanMove || item._ballColor == 0 || !item.checkIs)
        {
            return;
        }
        if (item._ballColor == type)
        {
            result.Add(item);
            if (isCheckRow)
            {
                MarkItem(p_Row, p_Col, i_Row, i_Col + 1, true, type, p_Map, ref result);
            }
            else
            {
                MarkItem(p_Row, p_Col, i_Row + 1, i_Col, false, type, p_Map, ref result);
            }
        }
    }

    /// <summary>
    /// Setup order matters. The effect prefab and updateLimit are chosen first, the static gates
    /// are reset, s_Instance is set, and Init builds the board. Only then are the shake and injury
    /// components looked up. Cancel type 2 also shows the wheel control and plays a full-screen
    /// movie.
    /// </summary>
    void Start()
    {
        CancelBuffList = new List<string>();
        mCancelEffect = Resources.Load(CancelEffectPath);

        if (FightProxy.Instance.FightCancelType == 1)
        {
            updateLimit = 20;
        }
        else if (FightProxy.Instance.FightCancelType == 2)
        {
            updateLimit = 1;
            //WheelCheck可视
            WheelCheck.SetActive(true);
            UIEventListener.Get(WheelCheck).onPress = OnPressWheelCheck;
        }

        HitOneIs = true;
        fightStopIs = true;

        _gameObject = gameObject;
        DDPLogic.s_Instance = this;
        Init();

        SceneShake = BackScene.GetComponent<Shake>();
        RedEffect = RedScene.GetComponent<InjureEffect>();
        // Creates the click effect once, far off-screen, so later clicks only move and show it.
        InitClickEffect(new Vector3(10000f, 10000f, 0));

        CancelBallNum = 0;
        if (FightProxy.Instance.FightCancelType == 2)
        {
            Handheld.PlayFullScreenMovie("cancelType.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }
    }

    /// <summary>
    /// X comes from the reference cube's position and Y from 40% of screen height converted through
    /// the UI camera. drawMap places pieces on SoldierGridManager tiles, so these offsets matter
    /// mainly to OnClickBubble.
    /// </summary>
    void Init()
    {
        map = new SoldierFormation();
        map.UserGuideHintBool = false;
        mapArray = map.getArray();

        Camera uiCamera = _gameObject.GetComponent<UIAnchor>().uiCamera;
        Vector3 v3 = uiCamera.ScreenToWorldPoint(new Vector3(Mathf.Abs(Screen.width - AttackSceneView.gridCol * 90), Screen.height * 0.4f, 0));
        Vector3 oldv3 = StaticPoint.m_self.cube1.transform.position;
        offsetX = oldv3.x;
        offsetY = v3.y;
        drawMap(offsetX, offsetY);
    }

    /// <summary>
    /// Marks every on-board piece whose hero id equals heroID as dead or alive. Dead pieces use the
    /// "die" animations and, in cancelBlock, are removed without attacking.
    /// </summary>
    public void HeroDie(int heroID, bool die)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                if (objArray[i][j].m_Model != null)
                {
                    SoldierItemModel soldier = objArray[i][j];
                    SoldierItemInfoVo vo = soldier.GetsoldierItemInfoVo;
                    if (vo.heroID == heroID)
                    {
                        soldier.SetDie(die);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each guard stops the periodic check while the board is unbuilt, the fight is paused or over,
    /// movement is off, or a big-skill show is playing.
    /// </summary>
    void FixedUpdate()
    {
        if (!_checkCancel) return;

        if (drawMapIs) return;

        if (!fightStopIs) return;

        if (EnemyItemManager.m_Instence.fightOverIs() == true) return;

        if (!isOnMove) return;

        if (mBigShow)
        {
            return;
        }

        //20帧检查一次铺地图
        valueInt++;
        // With updateLimit 20 (cancel type 1) the check runs on every 20th physics tick, and with
        // 1 (type 2) on every tick. A check is a match search followed by a refill.
        if (valueInt % updateLimit == 0 && map != null)
        {
            checkMap();
            DoFillMap();
        }
    }

    /// <summary>
    /// Ignored while refill tweens run. Releasing closes the wheel selection: four or more selected
    /// pieces go through bigSkillFun for combos and buffs, and fewer go straight to cancelBlock,
    /// which rejects fewer than two in type 2.
    /// </summary>
    private void OnPressWheelCheck(GameObject go, bool press)
    {
        if (OnMoveObjectList.Count > 0)
        {
            return;
        }
        mWheelPressed = press;
        if (press == false)
        {
            map.WheelCheckFalse();
            if (map.cancelArray.Count >= 4)
            {
                bigSkillFun();
            }
            else
            {
                cancelBlock();
            }
        }
    }

    /// <summary>
    /// Runs 5 s after a draw or swap through Invoke. It turns on the formation's hint unless a
    /// guide hint is active.
    /// </summary>
    void Hint()
    {
        if (map.UserGuideHintBool == false)
        {
            map.HintBool = true;
        }
    }

    /// <summary>
    /// True while the wheel control is held; checkMap extends the wheel selection only then.
    /// </summary>
    bool mWheelPressed;
    /// <summary>
    /// While true, FixedUpdate skips board checks.
    /// </summary>
    public bool mBigShow = false;

    private void Update()
    {
        if (EnemyItemManager.m_Instence.fighOver)
        {
            return;
        }
        UpdateDebug();
    }

    /// <summary>
    /// 检查是否有可消除的节点
    /// </summary>
    public void checkMap()
    {
        // Type 1: a match goes to bigSkillFun. Otherwise the board is refilled, and if no move
        // remains and no swap is running it is reshuffled. Type 2 only extends the wheel selection
        // while the wheel is held.
        if (FightProxy.Instance.FightCancelType == 1)
        {
            if (map.findCancel())
            {
                bigSkillFun();
            }
            else
            {
                //看看是不是要填充
                fillMap();

                //看看是不是要重新绘制地图
                if (!map.findRoad() && !changing)
                {
                    objFightBallRe.Clear();
                    Debug.Log("重绘导致的错误");

                    Debug.LogError("BAO");
                    // cutCard must put new balls into objFightBallRe. If it stays empty, the
                    // reshuffle is abandoned.
                    map.cutCard();
                    if (objFightBallRe.Count <= 0)
                    {
                        return;
                    }
                    // drawMap appends rows to objArray, so the old pieces are destroyed and the
                    // list emptied first.
                    removeAllSolder();
                    mapArray = map.mapArray;
                    changing = false;
                    // A pending swap listener and hint timer belong to the old board and are
                    // dropped before redrawing.
                    RemoveEventListener("changed", doCheck);
                    CancelInvoke("Hint");
                    drawMap(offsetX, offsetY, 2);
                    // Rechecks at once, so a reshuffled board that already has matches, or still
                    // has no move, is handled without waiting for FixedUpdate.
                    checkMap();
                }
            }
        }
        else if (FightProxy.Instance.FightCancelType == 2 && mWheelPressed)
        {
            map.FindWheelCancel1();
        }
    }

    #region 清除执行子对象
    /// <summary>
    /// Destroys every piece that still has a model, then empties objArray.
    /// </summary>
    void removeAllSolder()
    {
        for (int i = 0; i < objArray.Count; i++)
        {
            for (int k = 0; k < objArray[i].Count; k++)
            {
                SoldierItemModel soldier = objArray[i][k];
                if (soldier != null && soldier.m_Model != null)
                {
                    soldier.DestroyGameObject();
                }
            }
        }
        objArray.Clear();
    }


    #endregion
    #region
    /// <summary>
    /// Returns the hero record whose soldier number equals value, a piece color id, or null when
    /// none matches.
    /// </summary>
    public QueryHeroInfoRe getHeroLevel(int value)
    {
        int LEN = Client.Instance().Data.OutHeroInfoList.Count;
        for (int i = 0; i < LEN; i++)
        {

            QueryHeroInfoRe obj = Client.Instance().Data.OutHeroInfoList[i];
            if (value == obj.getSoldierNo())
            {
                return obj;
            }
        }

        return null;
    }

    /// <summary>
    /// An id of -1 selects the NPC helper's record. Otherwise the list is scanned without breaking,
    /// so the last matching entry wins; null means no match.
    /// </summary>
    public QueryHeroInfoRe GetHeroInfoById(int heroId)
    {
        QueryHeroInfoRe retVal = null;
        if (heroId == -1)
        {
            retVal = Client.Instance().Data.OutNPCHelpHeroInfoRe;
        }
        else
        {
            int LEN = Client.Instance().Data.OutHeroInfoList.Count;
            for (int i = 0; i < LEN; i++)
            {
                QueryHeroInfoRe obj = Client.Instance().Data.OutHeroInfoList[i];
                if (obj.getHeroId() == heroId)
                {
                    retVal = obj;
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Returns the level of the soldier whose number equals value, or 0 when none matches.
    /// </summary>
    public int GetLevel(int value)
    {
        int LEN = Client.Instance().Data.SoldierReList.Count;
        for (int i = 0; i < LEN; i++)
        {
            QuerySoldierRe obj = Client.Instance().Data.SoldierReList[i];
            if (value == obj.getNo())
            {
                return obj.getLevel();
            }
        }

        return 0;
    }
    #endregion




    #region  生成兵种
    /// <summary>
    /// Appends 4 rows of 7 new pieces to objArray, so objArray must be empty before the call. Type
    /// 1 draws each cell's ball from the game state; type 2 reuses objFightBallRe from a reshuffle.
    /// Each piece gets its attack, combo and timing values from the troop and hero configs.
    /// </summary>
    void drawMap(float offsetX, float offsetY, int type = 1)
    {
        for (int i = 0; i < 4; i++)
        {
            List<SoldierItemModel> colArray = new List<SoldierItemModel>();
            objArray.Add(colArray);
            for (int j = 0; j < 7; j++)
            {

                if (getHeroLevel(mapArray[i][j]) == null)
                {
                    Debug.LogError("士兵:" + mapArray[i][j] + "所属英雄对象不存在!");
                }
                int level = GetLevel(getHeroLevel(mapArray[i][j]).getSoldierNo());
                //兵兵位置
                float x = offsetX + j * 90;//靠近点
                float y = offsetY + i * 90;

                FightBallRe fb = null;

                if (type == 1)
                {
                    fb = FightGameState.Instance.GetCurrentBall();
                }
                else
                {
                    fb = objFightBallRe[i][j];
                }

                TroopConfigItemData troopConfigItemData = XMLManager.getInstance().TroopConfigXmlClass.getTroopConfig(mapArray[i][j].ToString());
                HeroItemData heroItemData = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(getHeroLevel(mapArray[i][j]).getHeroNo().ToString());
                // Base attack from the hero's guide stats, then boosted in turn by a
                // skill-specific ring bonus and a general ring bonus, flooring each time. Example:
                // 100 with a 0.1 melee bonus gives 110, and a 0.05 general bonus gives
                // floor(115.5) = 115.
                int attack = getSoldierAttack(heroItemData, troopConfigItemData.Attack, mapArray[i][j], getHeroLevel(mapArray[i][j]).getEquips());

                int combo = troopConfigItemData.Combo;
                if (troopConfigItemData.Skill == "fighter")//近战
                {
                    float temp = FightDataService.Instance.GetRingSkill_70();
                    attack = Mathf.FloorToInt((1f + temp) * attack);

                    combo += FightDataService.Instance.GetRingSkill_82();
                }
                else if (troopConfigItemData.Skill == "shootArrow")
                {
                    float fTemp = FightDataService.Instance.GetRingSkill_78();
                    attack = Mathf.FloorToInt((1f + fTemp) * attack);

                    combo += FightDataService.Instance.GetRingSkill_81();
                }
                float prasymm = FightDataService.Instance.GetRingSkill_76();
                attack = Mathf.FloorToInt((1f + prasymm) * attack);
                SoldierItemInfoVo infoVo = new SoldierItemInfoVo(mapArray[i][j], troopConfigItemData.Skill,
                    attack, 0, 0, combo, troopConfigItemData.SkillName, troopConfigItemData.Defmul,
                     troopConfigItemData.PauseTime);
                infoVo.heroID = getHeroLevel(mapArray[i][j]).getHeroNo();
                infoVo.soldierDie = FightDataService.Instance.IsHeroDie(getHeroLevel(mapArray[i][j]).getHeroNo());
                SoldierItemModel gameObject = new SoldierItemModel();
                gameObject.soldierPar = _gameObject;

                infoVo.ballColor = mapArray[i][j];
                infoVo.attackFps = troopConfigItemData.attackFps;
                infoVo.Fps1 = troopConfigItemData.Fps1;
                infoVo.nomalFps = troopConfigItemData.nomalFps;
                infoVo.walkFps = troopConfigItemData.walkFps;
                infoVo.speed = troopConfigItemData.speed;
                infoVo.SuckMul = troopConfigItemData.SuckMul;
                infoVo.DelayTime = troopConfigItemData.DelayTime;
                gameObject.soldierItemInfoVo(infoVo);
                gameObject._row = i;
                gameObject._col = j;

                // Tiles are keyed "row_col". z = -1 keeps the piece in front of its tile.
                Vector3 position = SoldierGridManager.Instance.mSoldierTileDic[i + "_" + j].transform.position;
                position.z = -1;
                gameObject.CreateModel(position);


                colArray.Add(gameObject);
                // In this class actionstatus 1 marks a settled piece, 2 a falling one and 5 one
                // that is being swapped.
                gameObject.actionstatus = 1;

                Vector3 point = gameObject.m_Model.transform.position;

                //检查是否有雪冰冻
                if (InitiativeEnemySkill._Instance.HasSnowIce(i, j))
                {
                    gameObject.animation2D.ChangeFrameRate(InitiativeEnemySkill._Instance.GetSnowRate(i, j));
                    gameObject.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(gameObject.GetsoldierItemInfoVo.speed
                        * InitiativeEnemySkill._Instance.GetSnowRate(i, j));//雪的影响
                }

                if (!arrPos.ContainsKey(i + "_" + j))
                {
                    arrPos.Add(i + "_" + j, point);
                }
            }
        }
        // The hint timer starts, and _checkCancel opens swaps and FixedUpdate only after the whole
        // grid exists.
        Invoke("Hint", 5f);
        _checkCancel = true;
    }

    #endregion

    #region 提示控制
    /// <summary>
    /// Restarts the 5-second hint timer, so a hint appears only after 5 s without a swap.
    /// </summary>
    public void showHint()
    {
        CancelInvoke("Hint");
        Invoke("Hint", 5f);
    }
    #endregion


    #region    兵兵移动产生数据交换异常的判断和兵兵移动

    /// <summary>
    /// Direction codes are 1 up (row - 1), 2 down, 3 left and 4 right. Every rejection puts
    /// soldier1 back to its idle animation, "dienomal" for a dead hero's piece. Frozen columns only
    /// block horizontal moves.
    /// </summary>
    public void swipSoldier(SoldierItemModel soldier1, int direction)
    {
        if (soldier1 == null || _checkCancel == false)
        {
            return;
        }

        showHint();//提示关闭

        #region 冰冻属性能否移动v
        //先判断行方向是否可以移动
        int rowxx = soldier1._col;
        int cowll = 0;
        if (direction == 3)
        {
            cowll = rowxx - 1;
            if (InitiativeEnemySkill._Instance.HasColFrozen(rowxx, cowll))
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie)
                {
                    soldier1.animation2D.Play("dienomal");
                }
                else
                {
                    soldier1.animation2D.Play("nomal");
                }
                return;
            }
        }
        if (direction == 4)
        {
            cowll = rowxx + 1;
            if (InitiativeEnemySkill._Instance.HasColFrozen(rowxx, cowll))
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie)
                {
                    soldier1.animation2D.Play("dienomal");
                }
                else
                {
                    soldier1.animation2D.Play("nomal");
                }
                return;
            }
        }
        #endregion

        SoldierItemModel soldier2 = getSoldierByDirection(soldier1, direction);
        if (soldier2 == null)// 不能移动
        {
            if (soldier1 != null)
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie) {
                    soldier1.animation2D.Play("dienomal");
                }
                else {
                    soldier1.animation2D.Play("nomal");
                }
            }
            return;
        }

        if (soldier2.m_Model == null)
        {
            if (soldier1 != null)
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie) {
                    soldier1.animation2D.Play("dienomal");
                }
                else {
                    soldier1.animation2D.Play("nomal");
                }
            }
            return;
        }

        if (soldier2._ballColor == 0 || soldier2.soldierIsCanMove == false
            || soldier2.soldierStatus == false || !soldier2.m_Model.activeSelf || !soldier2.MoveIs)
        {
            if (soldier1 != null)
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie) {
                    soldier1.animation2D.Play("dienomal");
                }
                else {
                    soldier1.animation2D.Play("nomal");
                }
            }
            return;
        }

        if (changing)
        {
            if (soldier1 != null && soldier1.m_Model.activeSelf)
            {
                if (soldier1.GetsoldierItemInfoVo.soldierDie) {
                    soldier1.animation2D.Play("dienomal");
                }
                else {
                    soldier1.animation2D.Play("nomal");
                }
            }
            return;
        }

        if (soldier1.soldierStatus == false || soldier1.soldierIsCanMove == false || soldier2.soldierStatus == false
            || soldier2.soldierIsCanMove == false || !soldier1.m_Model.activeSelf || !soldier2.m_Model.activeSelf)
        {
            if (soldier1.GetsoldierItemInfoVo.soldierDie) {
                soldier1.animation2D.Play("dienomal");
            }
            else {
                soldier1.animation2D.Play("nomal");
            }
            return;
        }

        // From here the swap is committed: changing blocks other swaps until doCheck or the
        // swap-back finishes.
        changing = true;
        AddEventListener ("changed", doCheck);

        // The target cell is passed first, so in doCheck entries 0 and 1 give the cell soldier1
        // now occupies and entries 2 and 3 the cell soldier2 now occupies.
        changeBlock(soldier2._row, soldier2._col, soldier1._row, soldier1._col, true);
    }

    /// <summary>
    /// Called through the "changed" event once both swap tweens land and objArray has been swapped.
    /// If the formation finds no match, or finds one that includes neither swapped piece, the pair
    /// is swapped back without a new dispatch. Otherwise the clear runs through bigSkillFun. The
    /// listener is removed at the end, so each swap gets exactly one check.
    /// </summary>
    void doCheck(object obj, ClientEventArgs ca)
    {

        List<int> data = ca.data as List<int>;

        //在这里判断这两个点交换后是否有消除

        SoldierItemModel determineTarget = objArray[data[0]][data[1]];

        SoldierItemModel startPoint = objArray[data[2]][data[3]];

        determineTarget.actionstatus = 1;
        startPoint.actionstatus = 1;



        if (!map.findCancel())//没找到要消除的骰子则换回去
        {
            determineTarget.actionstatus = 5;
            startPoint.actionstatus = 5;
            changeBlock(determineTarget._row, determineTarget._col, startPoint._row, startPoint._col, false);
        }
        else if (map.cancelArray.Contains(determineTarget) || map.cancelArray.Contains(startPoint))
        {	// 说明向消除
            map.SetHint(false);
            if (determineTarget.GetsoldierItemInfoVo.soldierDie) {
                determineTarget.animation2D.Play("dienomal");
            }
            else {
                determineTarget.animation2D.Play("nomal");
            }

            if (startPoint.GetsoldierItemInfoVo.soldierDie) {
                startPoint.animation2D.Play("dienomal");
            }
            else {
                startPoint.animation2D.Play("nomal");
            }

            // changing is released before bigSkillFun so the refill it triggers can proceed.
            changing = false;
            bigSkillFun();
            if (DCO != null)
            {
                DCO();
            }
        }
        else
        {
            determineTarget.actionstatus = 5;
            startPoint.actionstatus = 5;
            changeBlock(determineTarget._row, determineTarget._col, startPoint._row, startPoint._col, false);
        }
        RemoveEventListener("changed", doCheck);
    }

    /// <summary>
    /// Returns the neighbour in the given direction, or null off the board or for an unknown code.
    /// Example: a piece at row 3 asking for direction 2 gets null because 3 + 1 == 4.
    /// </summary>
    public SoldierItemModel getSoldierByDirection(SoldierItemModel soldier, int direction)
    {
        //4*7
        SoldierItemModel target = null;
        if (soldier == null) return null;
        switch (direction)
        {
            case 1://上
                {
                    if (soldier._row == 0)
                    {
                        target = null;
                    }
                    else
                    {
                        target = objArray[soldier._row - 1][soldier._col];
                    }
                    break;
                }
            case 2://下
                {
                    if (soldier._row + 1 == 4)
                    {
                        target = null;
                    }
                    else
                    {
                        target = objArray[soldier._row + 1][soldier._col];
                    }
                    break;
                }
            case 3://左
                {
                    if (soldier._col == 0)
                    {
                        target = null;
                    }
                    else
                    {
                        target = objArray[soldier._row][soldier._col - 1];
                    }
                    break;
                }
            case 4://右
                {
                    if (soldier._col + 1 == 7)
                    {
                        target = null;
                    }
                    else
                    {
                        target = objArray[soldier._row][soldier._col + 1];
                    }
                    break;
                }
            default:
                break;
        }
        return target;
    }
    #endregion
    #region 兵兵消除执行者


    // 消除兵的逻辑
    public void cancelBlock(int cancelAddMp = 1)
    {
        // Removes every piece in map.cancelArray. Each active piece gets a cleared boss buff, its
        // ring hidden and, if its hero may gain energy, an MP effect carrying cancelAddMp. Dead
        // heroes' pieces are emptied and destroyed at once. Living ones are grouped by skill and
        // handed to SkillManage. Finally cancelArray is cleared, the delayed attacks start and a
        // refill runs.
        if (EnemyItemManager.m_Instence.fightOverIs())
        {
            return;
        }

        // In wheel mode a selection of fewer than two is cancelled instead of cleared.
        if (FightProxy.Instance.FightCancelType == 2 && map.cancelArray.Count < 2)
        {
            map.WheelCheckFalse();
            WheelLogic.Instance.CancelShowSoldierZ();
            return;
        }

        List<List<BaseItemModel>> fighterArr = new List<List<BaseItemModel>>();
        List<List<BaseItemModel>> rideArr = new List<List<BaseItemModel>>();
        List<List<BaseItemModel>> summonArr = new List<List<BaseItemModel>>();

        FightAttackSound._self.setSound(map.cancelArray);

        List<Vector3> NQList = new List<Vector3>();
        List<Vector3> MPList = new List<Vector3>();
        if (map.cancelArray.Count > 0)
        {
            FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/CancelBlock");
        }
        long mHeroID = 0;
        for (int i = 0; i < map.cancelArray.Count; i++)
        {
            SoldierItemModel sim = map.cancelArray[i];
            if (sim != null && sim.m_Model != null && sim.m_Model.activeSelf)
            {
                CancelBallNum++;

                // 移除Boss技能
                sim.ClearBossBuffSkill();
                sim.m_Model.GetComponent<ModelControl>().Ring.SetActive(false);
                Vector3 heroPos = Vector3.zero;

                bool canAddEnergy = false;
                // getHeroID returns -1, not 0, when no hero owns the color.
                if (getHeroID(sim.ballColor) != 0)
                {
                    mHeroID = getHeroID(sim.ballColor);
                    canAddEnergy = FightDataService.Instance.CanAddEnergy(mHeroID);
                    heroPos = FightDataService.Instance.GetHeroPos(mHeroID) + new Vector3(0, 30, -5);
                }
                if (canAddEnergy && mHeroID != 0)
                {
                    FightEffectManager.Instance.PlayMPEffect(mHeroID, sim.m_Model.transform.position, heroPos, cancelAddMp);
                }

                if (sim.mCancelEffect != null)
                {
                    sim.mCancelEffect.Destroy();
                }

                if (sim.GetsoldierItemInfoVo.soldierDie)
                {
                    int r = sim._row;
                    int c = sim._col;
                    // Color 0 is what DoFillMap treats as an empty cell.
                    objArray[r][c].ballColor = 0;
                    sim.checkIs = true;
                    sim.DestroyGameObject();
                    continue;
                }
                if (sim.GetsoldierItemInfoVo.skill == "fighter" ||
                    sim.GetsoldierItemInfoVo.skill == "rideSoldier" ||
                    sim.GetsoldierItemInfoVo.skill == "summon")
                {
                    if (sim.GetsoldierItemInfoVo.skill == "fighter")
                    {
                        fighterArr = SkillManage.getInstance().setFightArr(fighterArr, sim);
                    }
                    else if (sim.GetsoldierItemInfoVo.skill == "rideSoldier")
                    {
                        rideArr = SkillManage.getInstance().setRideArr(rideArr, sim);
                    }
                    else if (sim.GetsoldierItemInfoVo.skill == "summon")
                    {
                        summonArr = SkillManage.getInstance().setSummonArr(summonArr, sim);
                    }
                }

                SkillManage.getInstance().SkillType(sim.GetsoldierItemInfoVo.skill, sim);
            }
        }

        // Living fighter and rider pieces keep their color until their delayed attack sets it to
        // 0. The fillMap below therefore only collapses cells that are already empty; the rest
        // wait for a later DoFillMap such as the periodic one.
        map.cancelArray.Clear();

        fightSoldierDelay(fighterArr);
        rideSoldierDelay(rideArr);
        summonSoldierDelay(summonArr);

        fillMap();
    }



    /// <summary>
    /// Looks up the player's heroes by soldier number, then the NPC helper when one is present, and
    /// returns -1 when neither matches.
    /// </summary>
    public long getHeroID(int keys)
    {
        for (int i = 0; i < Client.Instance().Data.OutHeroInfoList.Count; i++)
        {
            QueryHeroInfoRe obj = Client.Instance().Data.OutHeroInfoList[i];
            if (keys == obj.getSoldierNo())
            {
                return obj.getHeroId();
            }
        }
        if (Client.Instance().Data.NPCHelp && Client.Instance().Data.OutNPCHelpHeroInfoRe.getSoldierNo() == keys)
        {
            return Client.Instance().Data.OutNPCHelpHeroInfoRe.getHeroId();
        }
        return -1;
    }

    #endregion
    #region 地图生成
    //填充地图
    public void fillMap()
    {
        // Same as DoFillMap.
        DoFillMap();
    }

    /// <summary>
    /// Wheel mode (type 2) replaces each empty cell in place. In type 1, each column's pieces slide
    /// toward row 0 over the gaps and new pieces fill the top rows. Each new piece starts
    /// Screen.height / 3 lower and is tweened onto its tile. An empty ball queue stops the whole
    /// refill, and colors with no owning hero are skipped.
    /// </summary>
    public void DoFillMap()
    {
        if (objArray.Count == 0) return;

        if (EnemyItemManager.m_Instence.fightOverIs() == true) return;

        if (FightProxy.Instance.FightCancelType == 2)//转轮
        {
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (objArray[j][i] == null || objArray[j][i].ballColor == 0)
                    {
                        FightBallRe objRandom = FightGameState.Instance.GetPathListBall();
                        if (objRandom == null) return;
                        int level = objRandom.getSoldierType();
                        TroopConfigItemData troopConfigItemData = XMLManager.getInstance().TroopConfigXmlClass.getTroopConfig(level.ToString());
                        if (getHeroLevel(level) == null) continue;
                        HeroItemData heroItemData = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(getHeroLevel(level).getHeroNo().ToString());
                        int attack = getSoldierAttack(heroItemData, troopConfigItemData.Attack, level, getHeroLevel(level).getEquips());
                        SoldierItemInfoVo infoVo = new SoldierItemInfoVo(level, troopConfigItemData.Skill,
                        attack, 0, 0, troopConfigItemData.Combo, troopConfigItemData.SkillName, troopConfigItemData.Defmul,
                         troopConfigItemData.PauseTime);
                        infoVo.heroID = getHeroLevel(level).getHeroNo();
                        infoVo.soldierDie = FightDataService.Instance.IsHeroDie(getHeroLevel(level).getHeroNo());
                        SoldierItemModel gameObject = new SoldierItemModel();
                        gameObject.soldierPar = _gameObject;

                        infoVo.ballColor = level;
                        infoVo.attackFps = troopConfigItemData.attackFps;
                        infoVo.Fps1 = troopConfigItemData.Fps1;
                        infoVo.nomalFps = troopConfigItemData.nomalFps;
                        infoVo.walkFps = troopConfigItemData.walkFps;
                        infoVo.speed = troopConfigItemData.speed;
                        infoVo.SuckMul = troopConfigItemData.SuckMul;
                        infoVo.DelayTime = troopConfigItemData.DelayTime;
                        gameObject.soldierItemInfoVo(infoVo);

                        gameObject._col = i;
                        gameObject._row = j;

                        Vector3 position = SoldierGridManager.Instance.mSoldierTileDic[j + "_" + i].transform.position;
                        position.z = -1;
                        position.y -= Screen.height / 3;
                        gameObject.CreateModel(position);

                        objArray[j][i] = gameObject;


                        // Duration depends on 4 - j, so cells with lower row numbers take longer
                        // to arrive.
                        WheelBlockUpMoveTo(gameObject, 4 - j);

                        if (InitiativeEnemySkill._Instance.HasSnowIce(j, i))
                        {
                            gameObject.animation2D.ChangeFrameRate(InitiativeEnemySkill._Instance.GetSnowRate(j, i));
                            gameObject.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(gameObject.GetsoldierItemInfoVo.speed
                                * InitiativeEnemySkill._Instance.GetSnowRate(j, i));//雪的影响
                        }
                    }
                }
            }

            return;
        }

        for (int i = 0; i < 7; i++)
        {
            // j counts the gaps seen so far in this column, and each movable piece above them
            // moves down by j.
            int j = 0;
            int jj = 0;//空缺
            for (jj = 0; jj < 4; jj++)//计算空缺
            {

                if (objArray[jj][i] == null || objArray[jj][i].ballColor == 0)
                {
                    j++;
                }
                else if (j > 0)
                {
                    SoldierItemModel p = objArray[jj][i];
                    SoldierItemModel targeP = null;
                    if (!p.soldierIsCanMove || !p.FillMapIs)
                    {
                        // A locked or non-filling piece resets the gap count, so gaps below it are
                        // not filled by pieces above it.
                        j = 0;
                        continue;
                    }

                    if (!p.m_Model.activeSelf)
                    {
                        Debug.LogError("----");
                        Debug.Log("b.m_Model.activeSelf== false  == DDP  == 443 ");
                    }
                    // Called before the piece is renumbered, so blockUpMoveTo still finds it at
                    // its old cell.
                    blockUpMoveTo(p, j, true);

                    // The piece and the empty placeholder trade cells, and the placeholder keeps
                    // color 0. Example: column [A, 0, 0, B] gives j = 2 at row 3, so B moves to
                    // row 1 and rows 2 and 3 are left for new pieces.
                    p._row = p._row - j;
                    targeP = objArray[jj - j][i];
                    objArray[jj - j][i] = p;
                    objArray[jj][i] = targeP;
                    objArray[jj][i].ballColor = 0;
                }
            }
            //添加新的
            for (int jjj = 0; jjj < j; jjj++)
            {
                FightBallRe objRandom = FightGameState.Instance.GetPathListBall();
                if (objRandom == null) return;
                int level = objRandom.getSoldierType();
                // New pieces take the top j rows. With j = 2 they go to rows 2 and 3.
                int row = 4 - j + jjj;
                TroopConfigItemData troopConfigItemData = XMLManager.getInstance().TroopConfigXmlClass.getTroopConfig(level.ToString());
                if (getHeroLevel(level) == null) continue;
                HeroItemData heroItemData = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(getHeroLevel(level).getHeroNo().ToString());
                int attack = getSoldierAttack(heroItemData, troopConfigItemData.Attack, level, getHeroLevel(level).getEquips());
                SoldierItemInfoVo infoVo = new SoldierItemInfoVo(level, troopConfigItemData.Skill,
                attack, 0, 0, troopConfigItemData.Combo, troopConfigItemData.SkillName, troopConfigItemData.Defmul,
                 troopConfigItemData.PauseTime);
                infoVo.heroID = getHeroLevel(level).getHeroNo();
                infoVo.soldierDie = FightDataService.Instance.IsHeroDie(getHeroLevel(level).getHeroNo());
                SoldierItemModel gameObject = new SoldierItemModel();
                gameObject.soldierPar = _gameObject;

                infoVo.ballColor = level;
                infoVo.attackFps = troopConfigItemData.attackFps;
                infoVo.Fps1 = troopConfigItemData.Fps1;
                infoVo.nomalFps = troopConfigItemData.nomalFps;
                infoVo.walkFps = troopConfigItemData.walkFps;
                infoVo.speed = troopConfigItemData.speed;
                infoVo.SuckMul = troopConfigItemData.SuckMul;
                infoVo.DelayTime = troopConfigItemData.DelayTime;
                gameObject.soldierItemInfoVo(infoVo);

                gameObject._col = i;
                gameObject._row = row;

                Vector3 position = SoldierGridManager.Instance.mSoldierTileDic[row + "_" + i].transform.position;
                position.z = -1;
                position.y -= Screen.height / 3;
                gameObject.CreateModel(position);

                objArray[row][i] = gameObject;
                blockUpMoveTo(gameObject, j, false);

                if (InitiativeEnemySkill._Instance.HasSnowIce(row, i))
                {
                    gameObject.animation2D.ChangeFrameRate(InitiativeEnemySkill._Instance.GetSnowRate(row, i));
                    gameObject.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(gameObject.GetsoldierItemInfoVo.speed
                        * InitiativeEnemySkill._Instance.GetSnowRate(row, i));//雪的影响
                }
            }
        }
    }

    //根据玩家英雄的上兵攻击力，计算兵的攻击力
    private int getSoldierAttack(HeroItemData heroItemData, int attack, int ballType, string equip = "")
    {
        // Attack from the troop's base attack plus the hero's guide stats, equipment and level.
        // FightType 2 adds an extra guide bonus from the infinite-battle data.
        int equipGuide = BattleValue.Instence.GetEquipAddGuide(equip);
        int soldierAttack = 0;

        if (FightProxy.Instance.FightType == 2)
        {
            soldierAttack = BattleValue.Instence.soldierAttackInfo(attack, heroItemData.guide + equipGuide
                                                                            + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue, heroItemData.guideAdd, getHeroLevel(ballType).getHeroLevel(), heroItemData.GuideMul);
        }
        else
        {
            soldierAttack = BattleValue.Instence.soldierAttackInfo(attack, heroItemData.guide + equipGuide, heroItemData.guideAdd, getHeroLevel(ballType).getHeroLevel(), heroItemData.GuideMul);
        }

        return soldierAttack;
    }

    public void setSoldierAttack(int guide)
    {

    }
    #endregion

    #region   兵兵移动

    //小兵转轮动画
    private void WheelBlockUpMoveTo(SoldierItemModel soldier, int step)
    {
        // Tweens a wheel-mode piece onto its own tile in step * 0.1 + 0.1 s (step 4 takes 0.5 s).
        // The piece is recorded in OnMoveObjectList, and onMoveComplete receives it when the tween
        // ends.
        if (soldier.m_Model == null || soldier.m_Model.activeSelf == false || soldier.ballColor == 0)
        {
            return;
        }
        soldier.actionstatus = 2;
        GameObject gameItem = SoldierGridManager.Instance.mSoldierTileDic[soldier._row + "_" + soldier._col];
        Vector3 pos = gameItem.transform.position;
        pos.z = -1;
        float time = step * 0.1f + 0.1f;
        if (soldier.m_Model != null && soldier.m_Model.activeSelf)
        {
            OnMoveObjectList.Add(soldier);
        }
        else
        {
            Debug.LogError("SoldierItemModel.m_Model " + soldier.m_Model + " is null !");
        }
        FightClearObject._self.setAddList = soldier.m_Model;
        iTween.MoveTo(soldier.m_Model, iTween.Hash("time", time, "position", pos, "oncomplete", "onMoveComplete",
            "oncompletetarget", gameObject, "oncompleteparams", soldier, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Tweens a piece onto its tile in step * 0.1 + 0.1 s (step 2 takes 0.3 s). With IsOk the piece
    /// still holds its old row, so the target is row - step. Otherwise it already holds its final
    /// row. Either way objArray at the piece's current _row/_col must already point to it.
    /// </summary>
    private void blockUpMoveTo(SoldierItemModel b1, int step, bool IsOk)
    {
        SoldierItemModel soldier = objArray[b1._row][b1._col];
        if (soldier.m_Model == null || soldier.m_Model.activeSelf == false || soldier.ballColor == 0)
        {
            return;
        }
        soldier.actionstatus = 2;

        string posKey = string.Empty;
        if (IsOk)
            posKey = (soldier._row - step) + "_" + soldier._col;
        else
            posKey = soldier._row + "_" + soldier._col;

        GameObject gameItem = SoldierGridManager.Instance.mSoldierTileDic[posKey];

        Vector3 pos = gameItem.transform.position;

        pos.z = -1;

        float time = step * 0.1f + 0.1f;
        if (soldier.m_Model != null && soldier.m_Model.activeSelf)
        {
            OnMoveObjectList.Add(soldier);
        }
        else
        {
            Debug.LogError("SoldierItemModel.m_Model " + soldier.m_Model + " is null !");
        }
        FightClearObject._self.setAddList = soldier.m_Model;
        iTween.MoveTo(soldier.m_Model, iTween.Hash("time", time, "position", pos, "oncomplete", "onMoveComplete",
            "oncompletetarget", gameObject, "oncompleteparams", soldier, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Runs when a refill tween ends; the piece's _row/_col already point at its landing cell. Any
    /// pending buff for that cell is attached as a CancelEffect taken from the pool or newly
    /// created, and at most one list entry is removed per call. When the last falling piece lands,
    /// the board is checked again.
    /// </summary>
    private void onMoveComplete(SoldierItemModel b1)
    {
        SoldierItemModel soldier = objArray[b1._row][b1._col];
        if (CancelBuffList.Count > 0)
        {
            int index = -1;
            for (int i = 0; i < CancelBuffList.Count; i++)
            {
                string chkey = CancelBuffList[i];
                string[] arr = chkey.Split('_');
                // A piece that already carries an effect receives no second one.
                if (soldier.mCancelEffect != null) continue;
                if (int.Parse(arr[1]) == soldier._row && int.Parse(arr[2]) == soldier._col)
                {
                    index = i;
                    GameObject obj = null;
                    CancelEffect cEffect = null;
                    if (ObjectPool.Instance.InPool(CancelEffectPath))
                    {
                        obj = ObjectPool.Instance.GetPool(CancelEffectPath);
                        cEffect = obj.GetComponent<CancelEffect>();
                    }
                    else
                    {
                        obj = Instantiate(mCancelEffect) as GameObject;
                        obj.transform.parent = soldier.m_Model.transform.parent;
                        obj.name = CancelEffectPath;
                        cEffect = obj.AddComponent<CancelEffect>();
                    }
                    cEffect.Init(soldier, int.Parse(arr[0]));
                    soldier.mCancelEffect = cEffect;
                }
            }
            if (index != -1) CancelBuffList.RemoveAt(index);
        }
        soldier.actionstatus = 1;
        OnMoveObjectList.Remove(soldier);
        if (OnMoveObjectList.Count == 0)
        {
            checkMap();
        }
    }

    /// <summary>
    /// Tweens two pieces to each other's positions over 0.5 s and gives both tweens the same list
    /// [r1, c1, r2, c2, dispatch]. changeMoveComplete waits for both before changing objArray. The
    /// same-cell case only releases `changing`. Starting a swap also hides the click marker and
    /// drops the click selection.
    /// </summary>
    private void changeBlock(int r1, int c1, int r2, int c2, bool isdispatch)
    {
        if (r1 == r2 && c1 == c2)
        {
            changing = false;
            return;
        }



        objArray[r1][c1].actionstatus = 5;
        objArray[r2][c2].actionstatus = 5;

        SoldierItemModel p1 = objArray[r1][c1];
        SoldierItemModel p2 = objArray[r2][c2];
        if (p1.m_Model.activeSelf == false || p2.m_Model.activeSelf == false || p1.m_Model == null || p2.m_Model == null)
        {
            changing = false;
            return;
        }
        _changeCount = 0;

        int _pdis = 0;
        if (isdispatch) _pdis = 1;
        List<int> arr = new List<int>();
        arr.Add(r1);
        arr.Add(c1);
        arr.Add(r2);
        arr.Add(c2);
        arr.Add(_pdis);


        Vector3 v1 = p1.m_Model.transform.position;
        Vector3 v2 = p2.m_Model.transform.position;

        ClickEffect.SetActive(false);
        switch_1 = null;

        iTween.MoveTo(p1.m_Model, iTween.Hash("time", 0.5f, "position", v2, "oncomplete", "changeMoveComplete",
            "oncompletetarget", gameObject, "oncompleteparams", arr));
        iTween.MoveTo(p2.m_Model, iTween.Hash("time", 0.5f, "position", v1, "oncomplete", "changeMoveComplete",
            "oncompletetarget", gameObject, "oncompleteparams", arr));
    }

    /// <summary>
    /// Acts only on the second completion. The pieces take each other's coordinates and objArray
    /// slots, and snow at the new cell is applied again. A player swap then dispatches "changed" to
    /// doCheck. A swap-back instead settles the pair, releases `changing` and refills.
    /// </summary>
    void changeMoveComplete(List<int> list)
    {
        _changeCount++;
        if (_changeCount < 2)
            return;
        SoldierItemModel p1 = objArray[list[0]][list[1]];
        SoldierItemModel p2 = objArray[list[2]][list[3]];

        //此处播放动作
        if (p2.GetsoldierItemInfoVo.soldierDie) {
            p2.animation2D.Play("dienomal");
        }
        else {
            p2.animation2D.Play("nomal");
        }

        if (p1.GetsoldierItemInfoVo.soldierDie) {
            p1.animation2D.Play("dienomal");
        }
        else {
            p1.animation2D.Play("nomal");
        }

        bool _pdis = (list[4] == 1) ? true : false;//是否触发消除检查事件--事件触发者

        p1._row = list[2];
        p1._col = list[3];

        p2._row = list[0];
        p2._col = list[1];

        //检查是否有雪冰冻
        if (InitiativeEnemySkill._Instance.HasSnowIce(p1._row, p1._col))
        {
            p1.animation2D.ChangeFrameRate(InitiativeEnemySkill._Instance.GetSnowRate(p1._row, p1._col));
            p1.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(p1.GetsoldierItemInfoVo.speed
                * InitiativeEnemySkill._Instance.GetSnowRate(p1._row, p1._col));//雪的影响
        }
        if (InitiativeEnemySkill._Instance.HasSnowIce(p2._row, p2._col))
        {
            p2.animation2D.ChangeFrameRate(InitiativeEnemySkill._Instance.GetSnowRate(p2._row, p2._col));
            p2.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(p2.GetsoldierItemInfoVo.speed
                * InitiativeEnemySkill._Instance.GetSnowRate(p2._row, p2._col));//雪的影响
        }

        SoldierItemModel tempP = objArray[list[0]][list[1]];

        objArray[list[0]][list[1]] = objArray[list[2]][list[3]];
        objArray[list[2]][list[3]] = tempP;
        if (_pdis == true)
        {
            //dispatch checked
            ClientEventArgs e = new ClientEventArgs();
            e.data = list;
            DispatchEvent("changed", e);
        }
        else
        {
            objArray[list[0]][list[1]].actionstatus = 1;
            objArray[list[2]][list[3]].actionstatus = 1;
            changing = false;
            fillMap();
        }
    }



    #endregion

    #region 技能产生
    BallModel bm = new BallModel();
    List<SoldierItemModel> tempMap = new List<SoldierItemModel>();
    /// <summary>
    /// False until drawMap finishes. While false, swapSoldier refuses input and FixedUpdate skips
    /// checks.
    /// </summary>
    bool _checkCancel = false;

    //大招产生逻辑
    void bigSkillFun()
    {
        // Any cleared piece that carries a cancel buff triggers it first: kind 2 clears that
        // piece's row and other kinds its column, and if this happens the method returns after the
        // combo update without calling cancelBlock. Otherwise four-long groups queue a kind-1 buff
        // and five-or-longer groups a kind-2 buff, living five-groups set mValue from config, and
        // cancelBlock runs with mValue.
        bool isOnCancel = false;
        long heroID = 0;
        for (int i = 0; i < map.cancelArray.Count; i++)
        {
            if (map.cancelArray[i].mCancelEffect != null)
            {
                isOnCancel = true;
                map.cancelArray[i].mCancelEffect.Destroy();
                int row = map.cancelArray[i]._row;
                int col = map.cancelArray[i]._col;
                heroID = getHeroID(map.cancelArray[i].ballColor);
                if (map.cancelArray[i].mCancelEffect.mType == 2)
                {
                    SoldierGridManager.Instance.ShowGrid(row + "_" + col, row, col, 0, "", 0, heroID.ToString(), -1, false, Vector3.zero, -1);
                    s_Instance.cancelBlockLogic.CanceBlockSkill(row, -1, 1, "");
                }
                else
                {
                    SoldierGridManager.Instance.ShowGrid(row + "_" + col, row, col, 0, "", 1, heroID.ToString(), -1, false, Vector3.zero, -1);
                    s_Instance.cancelBlockLogic.CanceBlockSkill(-1, col, 1, "");
                }
            }
        }
        float tim = Time.time;
        // The combo window is the configured time for the next combo step. A clear within it
        // extends the chain, and a later one restarts at 1. Example: combo 2 with a 1.5 s window
        // for step 3 and a clear 1.2 s later gives 3.
        float defTime = XMLManager.Instance.FightConfigXmlClass.GetComboTime(CancelCombo + 1);
        if (CancelCombo == 0)
        {
            CancelCombo = 1;
            MaxCancelCombo = 1;
        }
        else
        {
            float dis = tim - lastCancelTime;
            if (dis <= defTime)
            {
                CancelCombo++;
                if (CancelCombo > MaxCancelCombo)
                {
                    MaxCancelCombo = CancelCombo;
                }
            }
            else
            {
                CancelCombo = 1;
            }
        }

        if (IsInvoking("HideCombo")) CancelInvoke("HideCombo");
        // HideCombo fires after one window without a new clear and resets the chain.
        Invoke("HideCombo", defTime);

        ComboAttack = XMLManager.Instance.FightConfigXmlClass.GetComboAttack(CancelCombo);

        ComboManager.Instance.ShowCombo(CancelCombo, defTime);
        if (ComboAttack > 1f)
        {
            ComboManager.Instance.ShowAttack(ComboAttack);
        }
        else
        {
            ComboManager.Instance.HideAttack();
        }
        lastCancelTime = tim;

        if (isOnCancel) return;

        heroID = getHeroID(map.cancelArray[0].ballColor);
        int mValue = 1;
        List<List<SoldierItemModel>> arrSoldier = map.getBigSkillSoldierArr();

        if (arrSoldier.Count > 0)
        {
            for (int i = 0; i < arrSoldier.Count; i++)
            {
                heroID = getHeroID(arrSoldier[i][0].ballColor);
                if (arrSoldier[i].Count == 4)
                {
                    if (!arrSoldier[i][0].GetsoldierItemInfoVo.soldierDie)
                    {
                        FourCancelNum++;
                    }
                    if (!CancelBuffList.Contains("1_" + arrSoldier[i][0]._row + "_" + arrSoldier[i][0]._col))
                    {
                        CancelBuffList.Add("1_" + arrSoldier[i][0]._row + "_" + arrSoldier[i][0]._col);
                    }
                    continue;
                }
                else if (arrSoldier[i].Count >= 5)
                {
                    if (!arrSoldier[i][0].GetsoldierItemInfoVo.soldierDie)
                    {
                        FiveCancelNum++;
                        Vector3 heroPos = FightDataService.Instance.GetHeroPos(heroID);
                        string[] skills = XMLManager.Instance.FightConfigXmlClass.GetFiveCancel();
                        HPManager.Instance.ShowNQ2(map.cancelArray[3].m_Model.transform.position + new Vector3(0, 0, -10));
                        mValue = int.Parse(skills[1]);
                    }
                    if (!CancelBuffList.Contains("2_" + arrSoldier[i][0]._row + "_" + arrSoldier[i][0]._col))
                    {
                        CancelBuffList.Add("2_" + arrSoldier[i][0]._row + "_" + arrSoldier[i][0]._col);
                    }

                    continue;
                }
            }
        }

        // Type 1 fires the enemy-side five skill once per big-skill group. Type 2 fires it once
        // when four or more pieces were selected.
        if (FightProxy.Instance.FightCancelType == 1)
        {
            soldierFiveSkill();
            cancelBlock(mValue);
        }
        else if (FightProxy.Instance.FightCancelType == 2)
        {
            if (map.cancelArray.Count >= 4)
            {
                EnemyItemManager.m_Instence.enemyItemSkillFive(7);
            }
            cancelBlock(mValue);
        }
    }

    /// <summary>
    /// Resets the chain to 1 and hides the combo display.
    /// </summary>
    private void HideCombo()
    {
        CancelCombo = 1;
        ComboManager.Instance.HideAll();
    }

    #endregion
    #region    触控点击兵兵移动
    /// <summary>
    /// First piece chosen in a two-click swap, or null when none is selected.
    /// </summary>
    SoldierItemModel switch_1;
    /// <summary>
    /// Two-click swap. The first click selects a piece and shows the marker a quarter of the sprite
    /// height below it. A second click on a neighbour starts a checked swap. A second click
    /// elsewhere moves the selection to that piece through sideSwitch. Clicking the selected piece
    /// again does nothing.
    /// </summary>
    public void OnClickSwitch(SoldierItemModel gameItem)
    {
        if (switch_1 == gameItem || gameItem == null)
            return;
        if (switch_1 == null)
        {
            switch_1 = gameItem;
            GameObject model = switch_1.m_Model.GetComponent<ModelControl>().Model;
            float co = model.GetComponent<UISprite>().transform.localScale.y / 4;
            Vector3 point = switch_1.m_Model.transform.position + new Vector3(0, -co, 0);
            InitClickEffect(point);
        }
        else
        {
            bool isSid = sideSwitch(switch_1, gameItem);
            // As with a drag, no second swap starts while one is still moving.
            if (isSid && !changing)
            {
                changing = true;
                AddEventListener("changed", doCheck);

                changeBlock(switch_1._row, switch_1._col, gameItem._row, gameItem._col, true);
            }
        }
    }

    /// <summary>
    /// True when the two pieces share an edge. Otherwise the click marker and selection move to
    /// switch_2.
    /// </summary>
    private bool sideSwitch(SoldierItemModel clickobj, SoldierItemModel switch_2)
    {

        if (clickobj._row + 1 == switch_2._row && switch_2._col == clickobj._col)//下
        {
            return true;
        }
        if (clickobj._row - 1 == switch_2._row && switch_2._col == clickobj._col)//上
        {
            return true;
        }
        if (clickobj._row == switch_2._row && switch_2._col == clickobj._col + 1)//右边
        {
            return true;
        }
        if (clickobj._row == switch_2._row && switch_2._col == clickobj._col - 1)//左边
        {
            return true;
        }

        if (ClickEffect != null)
        {
            switch_1 = switch_2;
            ClickEffect.SetActive(true);
            ClickEffect.transform.localScale = Vector3.one;
            ClickEffect.transform.position = switch_2.m_Model.transform.position + new Vector3(0, -40, 1);
        }

        return false;
    }

    //点击效果 
    void InitClickEffect(Vector3 point)
    {
        // Builds the marker once as a single-frame "nomal" animation from the preloaded atlas at
        // 15 fps. Every call then shows it at point, one unit deeper in z.
        if (ClickEffect == null)
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetOnclickPre().GetComponent<UIAtlas>();
            ClickEffect = NGUITools.AddChild(_gameObject);
            _animation2DClick = ClickEffect.AddComponent<Soldier2D>();
            FrameVO frame = new FrameVO();
            frame.FrameName = "nomal";
            frame.FramePlayNum = -1;
            frame.FrameTotalNum = 1;
            List<FrameVO> Frames = new List<FrameVO>();
            Frames.Add(frame);
            _animation2DClick.Init(atlas, Frames, 15);
            _animation2DClick.Play("nomal");
        }
        ClickEffect.SetActive(true);
        ClickEffect.transform.position = point + new Vector3(0, 0, 1);
        ClickEffect.transform.localScale = Vector3.one;
    }

    GameObject ClickEffect;

    Soldier2D _animation2DClick;

    #endregion

    /// <summary>
    /// Reused result list, so each OnClickBubble call overwrites the list it returned before.
    /// </summary>
    private List<int> listRC = new List<int>();

    /// <summary>
    /// Maps a world point to [row, col] using 90-unit cells measured from (offsetX - 45, offsetY +
    /// 45) and clamped to 0..3 and 0..6. Here r holds the column and c the row. Example: offsets
    /// -270 and -350 with a click at (-100, -100) give dx 215 (column 2) and dy 205 (row 2), so the
    /// result is [2, 2].
    /// </summary>
    public List<int> OnClickBubble(Vector3 ClickPoint)
    {
        listRC.Clear();
        float x = offsetX - 45;
        float y = offsetY + 45;
        float dx = Mathf.Abs(x - ClickPoint.x);
        float dy = Mathf.Abs(y - ClickPoint.y);
        int col = (int)Mathf.Abs(dx / 90);
        int row = (int)Mathf.Abs(dy / 90);
        //余数
        float colSur = col % 1;
        float rowSur = row % 1;
        //余数接近
        int r = Mathf.RoundToInt(col);
        int c = Mathf.RoundToInt(row);

        if (c >= 4) c = 3;
        if (c < 0) c = 0;

        if (r >= 7) r = 6;
        if (r < 0) r = 0;

        listRC.Add(c);
        listRC.Add(r);
        return listRC;
    }

    #region   技能类
    //漫天银豹使用
    private void soldierFiveSkill()
    {
        // Fires the enemy-side five skill once for every group returned by getBigSkillSoldierArr.
        List<List<SoldierItemModel>> arrSoldier = map.getBigSkillSoldierArr();
        if (arrSoldier.Count > 0)
        {
            for (int i = 0; i < arrSoldier.Count; i++)
            {
                EnemyItemManager.m_Instence.enemyItemSkillFive(7);
            }
        }
    }

    //漫天银豹五消技能
    private void soliderCancel(List<SoldierItemModel> modelArr)
    {
        //播放动画
        int len = modelArr.Count;
        // For each active piece of modelArr that is still in cancelArray, the piece is taken out,
        // locked and its inner model hidden. A death effect then plays with [running count, index,
        // list]. Only the callback carrying count 1 clears the group in fiveCancelFun.
        int cancelCount = 0;
        for (int i = 0; i < len; i++)
        {
            SoldierItemModel sim = modelArr[i];
            if (sim == null)
            {
                continue;
            }
            if (sim.m_Model == null)
            {
                continue;
            }
            if (!sim.m_Model.activeSelf)//Returns true if the GameObject is active.激活
            {
                continue;
            }
            if (map.cancelArray.Contains(sim))
            {
                cancelCount++;
                sim.ClearBossBuffSkill();
                map.cancelArray.Remove(sim);
                GameObject gameObj = sim.m_Model.GetComponent<ModelControl>().Model;

                sim.soldierIsCanMove = false;
                gameObj.SetActive(false);
                 
                ArrayList arrList = new ArrayList();
                arrList.Add(cancelCount);
                arrList.Add(i);
                arrList.Add(modelArr);
                AttackEffect.m_This.awayEffect("Effect_Die", sim.soldierPar, sim.m_Model, 1, arrList,
                            new AttackEffect.EventHandler(fiveCancelFun));
            }
        }
    }

    //漫天银豹动画后技能产生
    private void fiveCancelFun(ArrayList arrList)
    {
        // Only the first piece's callback acts. It empties every cell of the group, shows each
        // inner model again, and destroys every piece whose model is still active.
        if (arrList == null)
        {
            return;
        }
        int inedx = (int)arrList[0];
        List<SoldierItemModel> modelArr = arrList[2] as List<SoldierItemModel>;
        if (inedx == 1)
        {
            string put = string.Empty;
            foreach (SoldierItemModel item in modelArr)
            {
                int r = item._row;
                int c = item._col;
                objArray[r][c].ballColor = 0;
                item.m_Model.GetComponent<ModelControl>().Model.SetActive(true);
                if (item == null)
                {
                    continue;

                }
                if (item.m_Model == null)
                {
                    continue;
                }
                if (!item.m_Model.activeSelf)
                {
                    continue;
                }
                if (put == string.Empty)
                {
                    put += item.mVerifyId.ToString();
                }
                else
                {
                    put += "," + item.mVerifyId.ToString();
                }
                item.checkIs = true;
                item.DestroyGameObject();
            }
        }
    }

    /// <summary>
    /// Plays an MP effect from each active piece toward a fixed offset below it.
    /// </summary>
    private void PlayerMpEffect(List<SoldierItemModel> listModel)
    {
        for (int i = 0; i < listModel.Count; i++)
        {
            SoldierItemModel ga = listModel[i];
            if (ga == null)
            {
                continue;
            }
            if (ga.m_Model == null)
            {
                continue;
            }
            if (!ga.m_Model.activeSelf)//Returns true if the GameObject is active.激活
            {
                continue;
            }
            FightEffectManager.Instance.PlayMPEffect(ga.m_Model.transform.position, 0, new Vector3(0, -200, -5));
        }
    }
    //漫天银豹触发，达到三个第五个兵的技能	
    IEnumerator FreeFiveSkill(float time, string skillType, string no, int attack, int heroID)
    {
        // Waits `time` seconds, then asks the soldier effect manager to call in a soldier with the
        // given attack and skill.
        yield return new WaitForSeconds(time);
        SoldierEffectManager.s_Instance.callSoldier(attack, skillType, _gameObject, no, heroID);
    }
    #endregion
    #region 附加攻击力百分比添加
    /// <summary>
    /// Returns a new map with attack * rate for each key of addAttack, where the rate comes from
    /// DicaddAttackPra. Example: attack 200 and rate 0.15 give 30. If either input is empty,
    /// addAttack itself is returned. A key missing from DicaddAttackPra throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<string, float> changeAdditionAttack(Dictionary<string, float> addAttack, Dictionary<string, float> DicaddAttackPra, int attack)
    {
        if (addAttack.Count <= 0 || DicaddAttackPra.Count <= 0)
        {
            return addAttack;
        }
        Dictionary<string, float> toArr = new Dictionary<string, float>();
        foreach (string a in addAttack.Keys)
        {
            float addPra = DicaddAttackPra[a];
            toArr.Add(a, attack * addPra);
        }
        return toArr;
    }
    #endregion

    #region 资源清除
    /// <summary>
    /// Destroys the click marker and every piece with a model, clears the grid and the formation's
    /// hint. Afterwards objArray is empty, so later board code skips or finds nothing.
    /// </summary>
    public void soldierResClear()
    {
        if (ClickEffect != null) GameObject.Destroy(ClickEffect);
        ClickEffect = null;
        if (objArray == null || objArray.Count <= 0) return;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                if (objArray[i][j].m_Model != null)
                {

                    SoldierItemModel b = objArray[i][j];
                    b.DestroyGameObject();
                    b.m_Model = null;
                    b = null;
                    objArray[i][j] = null;
                }
            }
        }
        objArray.Clear();
        map.ClearHit();
    }

    /// <summary>
    /// Hides every piece and drops its buff effect, but keeps objArray and the pieces themselves.
    /// </summary>
    public void soldierVisible()
    {
        if (objArray == null || objArray.Count <= 0) return;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {

                if (objArray[i][j].m_Model != null)
                {
                    SoldierItemModel b = objArray[i][j];
                    if (b.mCancelEffect != null)
                    {
                        b.mCancelEffect.Destroy();
                        b.mCancelEffect = null;
                    }
                    b.m_Model.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    void OnDestroy()
    {
        // Resets the counters, the skill manager and the formation, then drops references, so
        // nothing reaches s_Instance or the board after destruction.
        CancelBallNum = 0;
        s_Instance = null;

        SkillManage.getInstance().restArr();

        map.Destroy();
        map = null;
        if (this.mapArray != null)
        {
            this.mapArray.Clear();
            this.mapArray = null;
        }
        _gameObject = null;

        objArray.Clear();
        objArray = null;
        objFightBallRe.Clear();
        objFightBallRe = null;
        arrPos.Clear();
        arrPos = null;
        BackScene = null;
        SceneShake = null;
        RedScene = null;
        RedEffect = null;
        switch_1 = null;
        ClickEffect = null;
        _animation2DClick = null;
        cancelBlockLogic = null;
    }
    #endregion

    #region 战斗内技能的延时执行
    //亡灵杀手
    public void assassinSoldierDelay(float time, SoldierItemModel playball)
    {
        // Plays the "choose" animation, then after `time` empties the cell and starts the assassin
        // attack.
        setSoldierSelect(null, playball);
        StartCoroutine(assassinDelayFun(time, playball));
    }

    /// <summary>
    /// The cell becomes empty (color 0) only when the delay ends, so a refill before that leaves
    /// the piece in place.
    /// </summary>
    IEnumerator assassinDelayFun(float time, SoldierItemModel playball)
    {
        yield return new WaitForSeconds(time);

        playball.ballColor = 0;
        SkillManage.getInstance().setAssassinAttack(playball);
    }
    //箭术攻击
    public void shootArrowSoldierDelay(float time, SoldierItemModel playball)
    {
        // Plays the "choose" animation, then starts the arrow attack after `time`. The piece's
        // color is left unchanged here.
        setSoldierSelect(null, playball);
        StartCoroutine(shootArrowdelayFun(time, playball));
    }

    IEnumerator shootArrowdelayFun(float time, SoldierItemModel playball)
    {
        yield return new WaitForSeconds(time);

        SkillManage._self.PlayerdelayFun(playball);
    }
    //战士攻击
    public void fightSoldierDelay(List<List<BaseItemModel>> _fighterArr)
    {
        // Empty groups do nothing. The delay is the first piece's DelayTime, and after it every
        // fighter cell becomes empty and the melee skill runs.
        if (_fighterArr.Count <= 0) return;
        float time = getSodlierDelay(_fighterArr);
        setSoldierSelect(_fighterArr);
        StartCoroutine(fightDelay(time, _fighterArr));
    }

    /// <summary>
    /// Cells become empty just before sortSkill, so the next DoFillMap collapses them.
    /// </summary>
    IEnumerator fightDelay(float time, List<List<BaseItemModel>> _fighterArr)
    {
        yield return new WaitForSeconds(time);

        List<BaseItemModel> ListItmem = new List<BaseItemModel>();
        for (int i = 0; i < _fighterArr.Count; i++)
        {
            ListItmem = _fighterArr[i] as List<BaseItemModel>;
            for (int j = 0; j < ListItmem.Count; j++)
            {
                SoldierItemModel soldierModel = ListItmem[j] as SoldierItemModel;
                soldierModel.ballColor = 0;
            }
        }
        SkillManage._self.sortSkill(_fighterArr);
    }
    //骑兵
    public void rideSoldierDelay(List<List<BaseItemModel>> _rideArr)
    {
        // Same flow as fightSoldierDelay, ending with the rider skill.
        if (_rideArr.Count <= 0) return;
        float time = getSodlierDelay(_rideArr);
        setSoldierSelect(_rideArr);
        StartCoroutine(rideDelay(time, _rideArr));
    }

    IEnumerator rideDelay(float time, List<List<BaseItemModel>> _rideArr)
    {
        yield return new WaitForSeconds(time);

        List<BaseItemModel> ListItmem = new List<BaseItemModel>();
        for (int i = 0; i < _rideArr.Count; i++)
        {
            ListItmem = _rideArr[i] as List<BaseItemModel>;
            for (int j = 0; j < ListItmem.Count; j++)
            {
                SoldierItemModel soldierModel = ListItmem[j] as SoldierItemModel;
                soldierModel.ballColor = 0;
            }
        }
        SkillManage._self.rideSkill(_rideArr);
    }
    //召唤
    public void summonSoldierDelay(List<List<BaseItemModel>> _summonArr)
    {
        // Same delay and highlight as the other groups, but the summon skill runs without this
        // method emptying the cells.
        if (_summonArr.Count <= 0) return;
        float time = getSodlierDelay(_summonArr);
        setSoldierSelect(_summonArr);
        StartCoroutine(summonDelay(time, _summonArr));
    }

    IEnumerator summonDelay(float time, List<List<BaseItemModel>> _summonArr)
    {
        yield return new WaitForSeconds(time);
        SkillManage._self.summonSkill(_summonArr);
    }
    #endregion
    #region 通用
    //获取攻击延时时间
    private float getSodlierDelay(List<List<BaseItemModel>> Arr)
    {
        // Returns the DelayTime of the first piece found, or 0 if every group is empty. The other
        // pieces' delays are not considered.
        float time = 0.0f;
        List<BaseItemModel> ListItem = new List<BaseItemModel>();
        for (int i = 0; i < Arr.Count; i++)
        {
            ListItem = Arr[i] as List<BaseItemModel>;
            for (int j = 0; j < ListItem.Count; j++)
            {
                SoldierItemModel soldierModel = ListItem[j] as SoldierItemModel;
                return soldierModel.GetsoldierItemInfoVo.DelayTime;
            }
        }
        return time;
    }
    //设置兵兵特效
    private void setSoldierSelect(List<List<BaseItemModel>> Arr, BaseItemModel player = null)
    {
        // With groups, every piece in them plays "choose". Without groups, only player does.
        // Pieces of a dead hero play "diechoose" instead.
        List<BaseItemModel> ListItem = new List<BaseItemModel>();
        if (Arr != null)
        {
            for (int i = 0; i < Arr.Count; i++)
            {
                ListItem = Arr[i] as List<BaseItemModel>;
                for (int j = 0; j < ListItem.Count; j++)
                {
                    SoldierItemModel soldierModel = ListItem[j] as SoldierItemModel;
                    if (soldierModel.GetsoldierItemInfoVo.soldierDie) {
                        soldierModel.animation2D.Play("diechoose");
                    }
                    else {
                        soldierModel.animation2D.Play("choose");
                    }
                }
            }
        }
        else
        {
            if (((player as SoldierItemModel).GetsoldierItemInfoVo.soldierDie)) {
                (player as SoldierItemModel).animation2D.Play("diechoose");
            }
            else {
                (player as SoldierItemModel).animation2D.Play("choose");
            }
        }

    }
    #endregion
}
