/*
 * Holds the match logic for a 4-row by 7-column grid of soldier items, each with a colour. The
 * live items sit in DDPLogic.s_Instance.objArray, and mapArray mirrors their colours as ints.
 * Dragging builds a chain of same-coloured items: FindWheelCancel or FindWheelCancel1 grow
 * TempCancelList and draw connecting lines, and WheelCheckFalse ends the drag by copying the chain
 * into cancelArray. findCancel finds runs of three or more; getBigSkillSoldierArr and
 * getBigSkillArr turn its row and column runs into merged groups and per-colour skill codes.
 * findRoad looks for one swap that would make a run and places two hint markers, while getArray,
 * cutCard and randomSort build or reshuffle the layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierFormation {

	/// <summary>
	/// COLS and ROWS bound the grid scans, but getArray and cutCard loop with the literals 7 and 4,
	/// so those loops must change together with these constants.
	/// </summary>
	public const int COLS = 7;
	public const int ROWS = 4;

	private const int _bigSkillCount = 4;
    /// <summary>
    /// Colour grid indexed [row][col]. getArray appends rows rather than replacing them, and
    /// cutCard and setMapArray overwrite cells in place, so it must already hold ROWS lists of COLS
    /// entries before either of those runs.
    /// </summary>
    public List<List<int>> mapArray = new List<List<int>>();

    /// <summary>
    /// Items to clear: findCancel appends matched items here, and WheelCheckFalse replaces the
    /// contents with the finished drag chain.
    /// </summary>
    public List<SoldierItemModel> cancelArray = new List<SoldierItemModel>();
	/// <summary>
	/// Column runs and row runs, each a list of three or more same-coloured items, from the most
	/// recent CheckArea call; both lists are cleared at the start of each scan.
	/// </summary>
	private List<List<SoldierItemModel>> cancelSkillColArray = new List<List<SoldierItemModel>> ();
	private List<List<SoldierItemModel>> cancelSkillRowArray = new List<List<SoldierItemModel>> ();

	/// <summary>
	/// Grid keys of the two hint cells in "row_col" form, written by addHintArray.
	/// </summary>
	public List<string> hintArray = new List<string>();
	SoldierItemModel ball = new SoldierItemModel();
	SoldierItemModel ball_1 = new SoldierItemModel();
	SoldierItemModel ball_2 = new SoldierItemModel();
	SoldierItemModel ball_3 = new SoldierItemModel();
			
	/// <summary>
	/// Groups returned by getBigSkillSoldierArr; the field is replaced by removeFiveArr's result on
	/// each call.
	/// </summary>
	private List<List<SoldierItemModel>> bigSkillItemArr = new List<List<SoldierItemModel>>();

	/// <summary>
	/// Row runs of four or more collected by getBigSkillArr.
	/// </summary>
	private List<List<SoldierItemModel>> bigSkill = new List<List<SoldierItemModel>>();

	//仅用于右滑动的临时数据数据
	private List<SoldierItemModel> TempCancelList = new List<SoldierItemModel>();
	/// <summary>
	/// Screen-space bounds of the grid widened by a margin of 40 times the screen scale, filled on
	/// first use by MouseXYInArea; SetMinMaxed records that they are set.
	/// </summary>
	private float MinX;
	private float MaxX;
	private float MinY;
	private float MaxY;
	bool SetMinMaxed;

	/// <summary>
	/// Colour of the chain being dragged, or -1 when no chain is active; WheelCheckFalse resets it.
	/// </summary>
	private int showBallColor = -1;

	private void SetMinMaxXY()
	{
		// Uses the points of cells 0_0, 0_6 and 3_0 (keys are "row_col") as the grid's corners,
		// pushing each edge outward by 40 times the scale.
		MinX = EnemyItemManager.m_Instence._attackSceneView.getSoldierItemPoint("0_0").x - 40.0f * ScreenAutoManager.Instance.GetScale();
		MaxX = EnemyItemManager.m_Instence._attackSceneView.getSoldierItemPoint("0_6").x + 40.0f * ScreenAutoManager.Instance.GetScale();
		MinY = EnemyItemManager.m_Instence._attackSceneView.getSoldierItemPoint("3_0").y - 40.0f * ScreenAutoManager.Instance.GetScale();
		MaxY = EnemyItemManager.m_Instence._attackSceneView.getSoldierItemPoint("0_0").y + 40.0f * ScreenAutoManager.Instance.GetScale();
	}

	private bool MouseXYInArea(Vector2 vec)
	{
		// Bounds are computed on the first call only, so a later move of the grid view or change
		// of screen scale leaves the box at its old values.
		if (!SetMinMaxed)
		{
			SetMinMaxXY();
			SetMinMaxed = true;
		}
		bool ret = false;
		if (vec.x >= MinX && vec.x <= MaxX && vec.y >= MinY && vec.y <= MaxY)
		{
			ret = true;
		}
		return ret;
	}

	private SoldierItemModel GetClosestSoldierItemModel(Vector2 vec)
	{
		// Scans every cell in row-major order and keeps the last one whose point lies within 40
		// times the scale of vec, so when two cells are in range the later one wins, not the
		// nearer one. Example at scale 1: a cursor 30 from 1_2 and 35 from 1_3 returns the item at
		// 1_3. Returns null when no cell is in range.
		SoldierItemModel soldier = null;
		int row = -1, col = -1;
		for (int r = 0; r < ROWS; ++r)
		{
			for (int c = 0; c < COLS; ++c)
			{
				Vector3 v = EnemyItemManager.m_Instence._attackSceneView.getSoldierItemPoint(r + "_" + c);
				Vector2 vec2 = new Vector2(v.x, v.y);
				if (Vector2.Distance (vec, vec2) < 40.0f * ScreenAutoManager.Instance.GetScale ())
				{
					row = r;
					col = c;
				}
			}
		}
		if (row != -1 && col != -1)
		{
			SoldierItemModel temp = DDPLogic.s_Instance.objArray[row][col];
			soldier = temp;
		}
		return soldier;
	}

	public bool InTempCancelList(SoldierItemModel soldier)
	{
		return TempCancelList.Contains(soldier);
	}

	/// <summary>
	/// A drag step that requires each new item to be a grid neighbour of the chain's last item.
	/// Touching an item already in the chain trims everything after it and removes those lines, so
	/// dragging back undoes the path. A new item joins only when it has the chain's colour, lies
	/// within one step (diagonals included, see IsLear), and has no frozen column between it and
	/// the last item when the column changes.
	/// </summary>
	public void FindWheelCancel1() {
		Vector2 vec = new Vector2(CursorEffect.Instance.CursorPosition.x, CursorEffect.Instance.CursorPosition.y);
		// Destroy sets TempCancelList to null, so it is recreated here before use.
		if (TempCancelList == null) {
			TempCancelList = new List<SoldierItemModel>();
		}

		SoldierItemModel soldier = GetClosestSoldierItemModel(vec);

		if (soldier == null) return;
		//添加条件限制
		if (!soldier.soldierStatus || !soldier.soldierIsCanMove || soldier.ballColor == 0 || !soldier.checkIs) 
			return;

		if (TempCancelList.Contains(soldier))
		{
			// Example: with chain A,B,C,D and the cursor back on B, ii is 1 and count is 2; the
			// lines keyed by C and D are removed and the chain becomes A,B.
			int ii = TempCancelList.IndexOf(soldier);
			if (ii == TempCancelList.Count - 1) return;
			int count = TempCancelList.Count - ii - 1;
			for (int i = ii + 1; i < TempCancelList.Count; ++i)
			{
				// Each line is keyed by the grid key of the item that ends it, matching the key
				// passed to AddLine when it was drawn.
				WheelLogic.Instance.RemoveLine(TempCancelList[i]._row + "_" + TempCancelList[i]._col);
			}
			TempCancelList.RemoveRange(ii + 1, count);
			return;
		} 
		else if (showBallColor == -1)
		{
			// With no colour fixed yet, this item starts the chain and its colour becomes the one
			// every later item must match.
			showBallColor = soldier._ballColor;
			TempCancelList.Add(soldier);
			WheelLogic.Instance.ShowSoldierZ(showBallColor);
			return;
		} 
		else if (soldier._ballColor != showBallColor)
		{
			return;
		}
		else if (TempCancelList.Count == 0)
		{
			// Guards the read of the chain's last item below in case a colour is fixed while the
			// chain is empty.
			return;
		}
		else if (!IsLear(soldier, TempCancelList[TempCancelList.Count - 1]))
		{
			return;
		}
		else if (soldier._col != TempCancelList[TempCancelList.Count - 1]._col 
				&& InitiativeEnemySkill._Instance.HasColFrozen(soldier._col, TempCancelList[TempCancelList.Count - 1]._col))
        {
			return;
		}
		else 
		{
			// The line runs from the previous item to this one, at a z five below the smaller z of
			// the two models.
			TempCancelList.Add(soldier);
			Vector3 p1 = TempCancelList[TempCancelList.Count - 2].m_Model.transform.position;
			Vector3 p2 = TempCancelList[TempCancelList.Count - 1].m_Model.transform.position;
			WheelLogic.Instance.AddLine(TempCancelList[TempCancelList.Count - 1]._row + "_" + TempCancelList[TempCancelList.Count - 1]._col, new Vector3(p1.x, p1.y, Mathf.Min(p1.z, p2.z) - 5), new Vector3(p2.x, p2.y, Mathf.Min(p1.z, p2.z) - 5));
		}
		
	}

	/// <summary>
	/// Treats two items as neighbours when their grid distance is under 2. An offset of (1,0) gives
	/// 1 and (1,1) gives about 1.41, both accepted, while (2,0) gives 2 and is refused. An offset
	/// of (0,0) also passes, but the caller only reaches this check for items not already in the
	/// chain.
	/// </summary>
	private bool IsLear(SoldierItemModel soldier1, SoldierItemModel soldier2)
	{
		bool ret = false;
		int a = (soldier1._col - soldier2._col), b = (soldier1._row - soldier2._row);
		if (Mathf.Sqrt(a * a + b * b) < 2)
		{
			ret = true;
		}
		return ret;
	}

	//右滑动 
	public bool FindWheelCancel()
	{
		// A drag step that returns true while the drag can go on and false once it has ended. It
		// ends the drag through WheelCheckFalse, committing the chain to cancelArray, when the
		// cursor leaves the area, touches an unusable item or one of another colour, crosses a
		// frozen column, or reaches an earlier chain item other than the last. Unlike
		// FindWheelCancel1 it has no neighbour check, so any same-coloured item in the grid can
		// join.
		Vector2 vec = new Vector2(CursorEffect.Instance.CursorPosition.x, CursorEffect.Instance.CursorPosition.y);
		if (TempCancelList == null)
		{
			TempCancelList = new List<SoldierItemModel>();
		}

		// The area test uses the widened bounds, so cursor points in the gaps between cells still
		// count as inside.
		bool inArea = MouseXYInArea(vec);
		if (inArea == true)
		{
			SoldierItemModel soldier = GetClosestSoldierItemModel(vec);
			if (soldier != null)
			{
				//添加条件限制
				if (!soldier.soldierStatus || !soldier.soldierIsCanMove || soldier.ballColor == 0 || !soldier.checkIs) 
				{
					WheelCheckFalse();
					return false;
				}
				if(TempCancelList.Contains(soldier) == false)
				{
					if(TempCancelList.Count == 0)
					{
						TempCancelList.Add(soldier);
						if(showBallColor == -1)
						{
							showBallColor = TempCancelList[0].ballColor;
							WheelLogic.Instance.ShowSoldierZ(showBallColor);
						}
						return true;
					}
					else if(soldier.ballColor == TempCancelList[TempCancelList.Count - 1].ballColor)
					{
						// Items in the same column as the last item skip the frozen-column test.
						if(soldier._col == TempCancelList[TempCancelList.Count - 1]._col)
						{
							TempCancelList.Add(soldier);
							Vector3 p1 = TempCancelList[TempCancelList.Count - 2].m_Model.transform.position;
							Vector3 p2 = TempCancelList[TempCancelList.Count - 1].m_Model.transform.position;
							WheelLogic.Instance.AddLine(soldier._row + "_" + soldier._col, new Vector3(p1.x,p1.y, Mathf.Min(p1.z, p2.z) - 5),new Vector3(p2.x,p2.y, Mathf.Min(p1.z, p2.z) - 5));
							if(showBallColor == -1)
							{
								showBallColor = TempCancelList[0].ballColor;
								WheelLogic.Instance.ShowSoldierZ(showBallColor);
							}
							return true;
						}
						else if (InitiativeEnemySkill._Instance.HasColFrozen(soldier._col, TempCancelList[TempCancelList.Count - 1]._col)) {
							WheelCheckFalse ();
							return false;
						}
						else
						{
							TempCancelList.Add(soldier);
							Vector3 p1 = TempCancelList[TempCancelList.Count - 2].m_Model.transform.position;
							Vector3 p2 = TempCancelList[TempCancelList.Count - 1].m_Model.transform.position;
							WheelLogic.Instance.AddLine(soldier._row + "_" + soldier._col, new Vector3(p1.x,p1.y, Mathf.Min(p1.z, p2.z) - 5),new Vector3(p2.x,p2.y, Mathf.Min(p1.z, p2.z) - 5));
							if(showBallColor == -1)
							{
								showBallColor = TempCancelList[0].ballColor;
								WheelLogic.Instance.ShowSoldierZ(showBallColor);
							}
							return true; 
						}
					}
					else
					{
						WheelCheckFalse();
						return false;
					}
				}
				else {
					// Hovering over the last item again changes nothing and keeps the drag alive;
					// reaching any earlier chain item ends the drag.
					if (TempCancelList.IndexOf(soldier) == TempCancelList.Count - 1)
					{
						if(showBallColor == -1)
						{
							showBallColor = TempCancelList[0].ballColor;
							WheelLogic.Instance.ShowSoldierZ(showBallColor);
						}
						return true;
					}
					else
					{
						WheelCheckFalse();
						return false;
					}
				}
			}
			
			// Inside the area but near no cell point, the drag goes on unchanged.
			return true;
		}
		else
		{
			WheelCheckFalse();
			return false;
		}
	}

    public void WheelCheckFalse()
    {
		// Ends a drag: the chain, of any length including zero, becomes cancelArray, and each of
		// its models is passed to FightClearObject._self.setAddList. The chain, its lines and the
		// colour lock are then cleared. FindWheelCancel calls this on each of its false returns,
		// so a failing move commits whatever was built so far.
		showBallColor = -1;
        WheelLogic.Instance.CancelShowSoldierZ();
        cancelArray.Clear();
        for (int i = 0; i < TempCancelList.Count; ++i)
        {
            cancelArray.Add(TempCancelList[i]);
            FightClearObject._self.setAddList = TempCancelList[i].m_Model;
        }
        TempCancelList.Clear();
		WheelLogic.Instance.DestroyAllLine();
    }

    public List<List<int>> getArray()
    {
		// soliderIndex runs from 0 to 27 across the whole grid in row-major order.
		int soliderIndex = 0;
        for(int i = 0;i < 4; i++)
        {
			List<int> temp = new List<int>();
			// The row list is added to mapArray before its cells are filled because getRandomType
			// reads mapArray[row][col - 1] and [col - 2] for the row being built.
			mapArray.Add(temp);

            for(int j = 0; j < 7; j++)
            {
				int soliderType = FightGameState.Instance.GetCurrentSoliderTypeAtIndex (soliderIndex);
				temp.Add(getRandomType(i, j, soliderType));
				soliderIndex++;
            }
        }
        return mapArray;
    }

    //随机生成出战卡牌
    private int getRandomType(int row, int col, int type)
    {
        // Redraws the type while it would make three in a line with the two cells to its left or
        // the two above it. Each new type comes from one of the first four OutHeroInfoList entries
        // (the int Random.Range excludes 4) and is checked again by recursion. Example: at row 2,
        // col 3 with mapArray[2][1] and [2][2] both 5, a type of 5 is replaced. Columns 0 and 1
        // are checked only vertically and rows 0 and 1 only horizontally.
        if (col >= 2)
        {
            if (row >=2 )
            {
                if ((type == mapArray[row][col - 1] && type == mapArray[row][col - 2]) || (type == mapArray[row - 1][col] && type == mapArray[row - 2][col]))
                {
					int soldierIdx = Random.Range (0, 4);
					QueryHeroInfoRe soldier = Client.Instance ().Data.OutHeroInfoList [soldierIdx];
					type = soldier.getSoldierNo();
                    type = getRandomType(row, col, type);
                }
            }
            else if (row < 2)
            {
                if (type == mapArray[row][col - 1] && type == mapArray[row][col - 2])
                {
					int soldierIdx = Random.Range (0, 4);
					QueryHeroInfoRe soldier = Client.Instance ().Data.OutHeroInfoList [soldierIdx];
					type = soldier.getSoldierNo();
                    type = getRandomType(row, col, type);
                }
            }
        }
        else if (col < 2)
        {
            if (row >= 2)
            {
                if (type == mapArray[row - 1][col] && type == mapArray[row - 2][col])
                {
					int soldierIdx = Random.Range (0, 4);
					QueryHeroInfoRe soldier = Client.Instance ().Data.OutHeroInfoList [soldierIdx];
					type = soldier.getSoldierNo();
                    type = getRandomType(row, col, type);
                }
            }
        }
        return type;
    }

    /// <summary>
    /// 检测四面八方是否有相同的
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    private void CheckArea(int p_Row, int p_Col ,
		List<List<SoldierItemModel>> p_Map	,
		ref List<SoldierItemModel>		result ,
		ref List<List<SoldierItemModel>> rowSkill, 
		ref List<List<SoldierItemModel>> colSkill)
    {
		// Runs in two passes. The first calls CheckItem on every cell, which flags members of runs
		// of three or more with IsInRow or IsInCol and collects those runs into rowSkill and
		// colSkill. The second appends each flagged item not yet IsInCancalArray to result and
		// sets that flag, so an item in both a row and a column run is added once. Neither result
		// nor the three flags are cleared here.
		rowSkill.Clear ();
		colSkill.Clear ();

		if (p_Map == null)
			return ;

		if (p_Map.Count <= 0		)
			return ;
			
		for (int i = 0; i < p_Row; i++)
		{
			for(int j = 0;j < p_Col; j++)
			{
				CheckItem(p_Row , p_Col ,i,j,p_Map,ref rowSkill,ref colSkill);
			}
		}
		
		SoldierItemModel curModel = null ;
		for (int i = 0; i < p_Row; i++)
		{
			for(int j = 0;j < p_Col; j++)
			{
				curModel = p_Map[i][j];
				if (curModel != null && !curModel.IsInCancalArray)
				{
					if ( curModel.IsInRow
					    || curModel.IsInCol)
					{
						curModel.IsInCancalArray = true;
						result.Add(curModel);
					}
				}
			}
		}
		return ;
    }
    //检查合能够消除的卡牌
    private void CheckItem(int p_Row , int p_Col , int i_Row, int i_Col,
		List<List<SoldierItemModel>> p_Map 	, 
		ref List<List<SoldierItemModel>>  rowSkill, 
		ref List<List<SoldierItemModel>>  colSkill)
    {

        // 都死光了 用户赢了 不能操作！
        if (EnemyItemManager.m_Instence.fightOverIs())
        {
            // Once fightOverIs reports the fight over, no runs are recorded, so CheckArea adds
            // nothing to result.
            return;
        }

		if(p_Map == null)
			return ;

		if(p_Map.Count == 0)
			return ;
			 
		SoldierItemModel temp = p_Map[i_Row][i_Col];

		if(temp == null) {
			return ;
		}

        //添加条件限制
		if (temp.IsInCancalArray || !temp.soldierStatus || !temp.soldierIsCanMove || temp._ballColor == 0 || !temp.checkIs) {
            return;
        }

		// A rightward run starts only from a cell not already in a recorded row run, so a run of
		// four found from its first cell is not recorded again from its second. Example: row
		// colours 3,3,3,3,1 give one run of four from column 0, and columns 1 to 3 are skipped as
		// starts. The p_Col > i_Col + 1 test needs only one cell to the right.
		if (!temp.IsInRow 
			&& p_Col > i_Col + 1) 
		{
			List<SoldierItemModel> rowSoldier = new List<SoldierItemModel>() ;
			rowSoldier.Add(temp);
			MarkItem(p_Row , p_Col	, i_Row , i_Col + 1 
			               , true 
			               , temp._ballColor , p_Map 
			               , ref rowSoldier);
			// Runs shorter than three are dropped and their cells stay unflagged, so those cells
			// can still start or join another run.
			if (rowSoldier.Count >= 3)
			{
				for (int i = 0 ; i  < rowSoldier.Count ; ++i)
				{
					rowSoldier[i].IsInRow = true ;
				}

				rowSkill.Add(rowSoldier);
			}
			else
			{
				rowSoldier = null;
			}
		}

		// The downward check mirrors the row check and does not depend on its result, so one cell
		// can belong to both a row run and a column run.
		if (!temp.IsInCol && p_Row > i_Row + 1)
		{
			List<SoldierItemModel> columnSoldier = new List<SoldierItemModel>();
			columnSoldier.Add(temp);
			MarkItem(p_Row , p_Col	, i_Row + 1 , i_Col , 
			               false , 
			               temp._ballColor , p_Map 
			               , ref columnSoldier);
			if (columnSoldier.Count >= 3)
			{
				for (int i = 0 ; i  < columnSoldier.Count ; ++i)
				{
					columnSoldier[i].IsInCol = true ;
				}

				colSkill.Add(columnSoldier);
			}
			else
			{
				columnSoldier = null;
			}
		}
    }

    /// <summary>
    ///右和下递归标记
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    private void MarkItem(int p_Row , int p_Col , int i_Row , int i_Col , bool isCheckRow , int type,
		List<List<SoldierItemModel>> p_Map 	, 
		ref List<SoldierItemModel> result)
    {
		// Extends a run one cell at a time, rightward when isCheckRow is true and downward
		// otherwise. Each cell whose colour equals type and that passes the same usability tests
		// as CheckItem is appended. It stops at the grid edge or the first cell that fails. The
		// caller has already added the start cell, so result holds the whole run.
		if (p_Row - i_Row <= 0
		    || p_Col - i_Col <= 0)
		{
			return ;
		}
		SoldierItemModel temp = p_Map[i_Row][i_Col];

        //添加条件限制
		if (temp == null || temp.IsInCancalArray || !temp.soldierStatus || !temp.soldierIsCanMove || temp._ballColor == 0 || !temp.checkIs) {
            return;
        }

		if (temp._ballColor == type)
		{
			if(isCheckRow)
			{
				result.Add(temp);
				MarkItem(p_Row , p_Col , i_Row , i_Col + 1 , true , type , p_Map , ref result);
			}
			else
			{
				result.Add(temp);
				MarkItem(p_Row , p_Col , i_Row + 1 , i_Col , false  , type, p_Map, ref result);
			}
		}
    }

    //寻找所有需要消除的卡牌
    public bool findCancel()
    {
		// Scans the live grid, which also refreshes the row and column run lists used by the
		// big-skill methods, then passes every model now in cancelArray to
		// FightClearObject._self.setAddList. The return value reflects all of cancelArray, which
		// is not cleared here.
		CheckArea (ROWS
			, COLS
			, DDPLogic.s_Instance.objArray
			, ref cancelArray
			, ref cancelSkillRowArray
			, ref cancelSkillColArray);

		for (int i = 0; i < cancelArray.Count; i++) 
		{
			FightClearObject._self.setAddList = cancelArray[i].m_Model;
		}
		
		return cancelArray.Count == 0 ? false : true;
    }

	private List<SoldierItemModel> removeSome(List<SoldierItemModel> cancelArray)
	{
		// Returns a copy without duplicates, keeping first occurrences in order; for example
		// [A,B,A] gives [A,B]. It returns null instead when any entry has colour 0, no model or an
		// mVerifyId of 0, and callers treat null as unusable.
		int arrCount = 1;
		int count = cancelArray.Count;
		bool result = false;

		// 去掉重复
		List<SoldierItemModel> ret = new List<SoldierItemModel>();
		for (int i = 0; i < count; ++i)
		{
			if (!ret.Contains(cancelArray[i]))
			{
				ret.Add(cancelArray[i]);
			}

			if (cancelArray[i]._ballColor == 0 ||  cancelArray[i] == null || cancelArray[i].m_Model == null || cancelArray[i].mVerifyId == 0)
			{
				Debug.Log("外面的错");
				result = true ;
			}
		}
		if (result) {
			ret = null ;	
		}
		return ret; 
	}

    //找寻大招
    public List<List<SoldierItemModel>> getBigSkillSoldierArr()
    {
		// Builds big-skill groups from the latest scan: row runs of four or more, row runs of any
		// length merged with each column run they cross, and column runs of four or more.
		// removeFiveArr then merges groups that share items and drops any group holding an item
		// whose mVerifyId is 0. Example: a row run of three crossing a column run of three at one
		// item yields one merged group of five.
		int i = 0;
		List<SoldierItemModel> temp = new List<SoldierItemModel>();
		bigSkillItemArr.Clear ();
		for(i = 0; i < cancelSkillRowArray.Count; i++)
		{
			temp = cancelSkillRowArray[i];
			if(temp.Count >= 4){
				bigSkillItemArr.Add(temp);
				for(int j=0;j<temp.Count;j++){
					for(int k=0;k<cancelSkillColArray.Count;k++){
						List<SoldierItemModel> temp2 = cancelSkillColArray[k];
						// AddLastList returns null when a member fails removeSome's checks, and
						// such crossings are skipped.
						if(temp2.IndexOf(temp[j]) != -1&&AddLastList(temp,temp2)!=null){
							// Remove takes out the plain row run at its first crossing; later
							// crossings of the same run add further merged lists, which
							// removeFiveArr combines.
							bigSkillItemArr.Remove(temp);
							bigSkillItemArr.Add(AddLastList(temp,temp2));
						}
					}
				}
			}else{
				for(int j=0;j<temp.Count;j++){
					for(int k=0;k<cancelSkillColArray.Count;k++){
						List<SoldierItemModel> temp2 = cancelSkillColArray[k];
						if(temp2.IndexOf(temp[j]) != -1&&AddLastList(temp,temp2)!=null){
							bigSkillItemArr.Add(AddLastList(temp,temp2));
						}
					}
				}
			}
			
		}

		for(i = 0; i < cancelSkillColArray.Count; i++)
		{
			temp = cancelSkillColArray[i];
			if(temp.Count >= 4){
				bigSkillItemArr.Add(temp);
				Debug.Log("["+temp.Count + "]-Commbo");
			}
		}

		bigSkillItemArr = removeFiveArr (bigSkillItemArr);
		return bigSkillItemArr;
	}
    
    /// <summary>
    /// 合并两个数组
    /// </summary>
    /// <param name="arr"></param>
    /// <param name="sinArr"></param>
    /// <returns></returns>
    private List<SoldierItemModel> AddLastList(List<SoldierItemModel> arr,List<SoldierItemModel> sinArr){
        // Puts the column list's items first and the row list's after, then deduplicates through
        // removeSome, so the shared item appears once, at its column position. Returns null if
        // removeSome rejects the list.
        List<SoldierItemModel> newArr = new List<SoldierItemModel>();
        int sinCount = sinArr.Count;
		int arrCount = arr.Count;
        for(int i = 0;i < sinCount;i++){
            newArr.Add(sinArr[i]);
        }
		for(int i = 0;i < arrCount;i++){
            
			newArr.Add(arr[i]);
        }
		newArr = removeSome (newArr);
        return newArr;
    }

	private List<List<SoldierItemModel>> removeFiveArr(List<List<SoldierItemModel>> fiveArr)
	{

		// Zero groups give a new empty list, and a single group comes back unchanged without the
		// mVerifyId filter below.
		if (fiveArr == null || fiveArr.Count <= 0) {
			return new List<List<SoldierItemModel>> ();
		} else if (fiveArr.Count == 1) {
			return fiveArr;
		}
		bool tag=false;
		List<List<SoldierItemModel>> freeman = new List<List<SoldierItemModel>>();
		// Each input list joins every existing group that contains one of its items, being
		// appended and deduplicated, or else becomes a new group. Example: row group {A,B,C,D} and
		// column group {D,E,F} share D and become one group {A,B,C,D,E,F}.
		for(int i=0;i<fiveArr.Count;i++){
			tag = false;
			if(freeman.Contains(fiveArr[i])==false){
				if(freeman.Count==0){
					freeman.Add(fiveArr[i]);
				}else{
					for(int j=0;j<freeman.Count;j++){
						for(int k = 0;k<fiveArr[i].Count;k++){
							if(freeman[j].Contains(fiveArr[i][k])){
								tag = true;
								freeman[j].AddRange(fiveArr[i]);
								// When removeSome returns null, the group keeps the appended list
								// with its duplicates.
								freeman[j] = removeSome(freeman[j]) ?? freeman[j];
							}
						}
					}
					if(tag==false){
						freeman.Add(fiveArr[i]);
					}
				}
			}
		}

		// Collects the indexes of groups holding an item with mVerifyId 0 and removes them from
		// the highest index down, so earlier removals do not shift indexes still to be removed.
		List<int> numberArr = new List<int> ();
		for(int h = 0;h<freeman.Count;h++){
			List<SoldierItemModel> radarLine = freeman[h];
			for(int i = 0;i< radarLine.Count;i++){
				SoldierItemModel soldier = radarLine[i];
				if(soldier.mVerifyId == 0 && !numberArr.Contains(h)){
					numberArr.Add(h);
				}
			}
		}

		for (int i = numberArr.Count - 1; i >= 0; i--) {
			freeman.RemoveAt(numberArr[i]);
		}
		return freeman;
	}

    //填仓随机全部卡片
    public void cutCard()
    {
        // Shuffles the colours of all 28 items. It reads each item's ballColor into a FightBallRe
        // and returns with nothing changed if any item is unusable, inactive or not MoveIs. It
        // then shuffles the list, writes the new colours into mapArray and appends four new rows
        // to DDPLogic.s_Instance.objFightBallRe. The items in objArray keep their colours here.
        List<FightBallRe> tempList = new List<FightBallRe>();
        FightBallRe tempRe;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                SoldierItemModel tempObj = DDPLogic.s_Instance.objArray[i][j];
                if (tempObj._ballColor == 0 || tempObj.soldierIsCanMove == false || tempObj.soldierStatus == false || tempObj == null || tempObj.m_Model == null || !tempObj.m_Model.activeSelf || !tempObj.MoveIs)
                {
                    return;
                }
                else
                {
                    tempRe = new FightBallRe();
                    tempRe.setSoldierType(tempObj.ballColor);
                    tempList.Add(tempRe);
                }
            }
        }

        tempList = randomSort(tempList);
        int icount = 0;
        for(int i = 0;i < 4; i++){
            List<FightBallRe> sinLos = new List<FightBallRe>();
            DDPLogic.s_Instance.objFightBallRe.Add(sinLos);
            for (int j = 0; j < 7; j++)
            {
                tempRe = tempList[icount];
                mapArray[i][j] = tempRe.getSoldierType();
                sinLos.Add(tempRe);
                icount ++;
            }
        }
    }

    //全部卡片随机
    public List<FightBallRe> randomSort(List<FightBallRe> arrList)
    {
        
        // Each step draws one of the remaining elements at random and moves it to the result, so
        // all orders are equally likely. For [a,b,c] it picks from 3, then 2, then 1, giving 6
        // orders. The input list is left empty.
        int count = arrList.Count;
        int randomIndex;
        List<FightBallRe> newArr = new List<FightBallRe>();
        for (int i = 0; i < count; i++)
        {
            randomIndex = UnityEngine.Random.Range(0,arrList.Count);
            newArr.Add(arrList[randomIndex]);
            arrList.RemoveAt(randomIndex);
        }
        return newArr;
    }

	/// <summary>
	/// Returns false on every call without searching.
	/// </summary>
	public bool findRoadByballColor(){
		return false;
	}

	void setMapArray()
	{
		// Returns early, changing nothing, if either grid is missing or empty. Otherwise it copies
		// each item's colour into mapArray and sets _findRoad false for any unusable item; it
		// never sets the flag back to true.
		if(mapArray == null){
			return ;
		}
		if(mapArray.Count <= 0){
			return ;
		}
		if(DDPLogic.s_Instance.objArray == null ){
			return ;
		}
		if(DDPLogic.s_Instance.objArray.Count <= 0 )
		{
			return ;
		}

		for (int i = 0; i < ROWS; i++)
		{
			for (int j = 0; j < COLS; j++)
			{
				mapArray[i][j] = DDPLogic.s_Instance.objArray[i][j].ballColor;
				
				if(DDPLogic.s_Instance.objArray[i][j].soldierStatus==false
				   ||DDPLogic.s_Instance.objArray[i][j].soldierIsCanMove==false
				   || DDPLogic.s_Instance.objArray[i][j].ballColor == 0
				   || DDPLogic.s_Instance.objArray[i][j].checkIs==false)
				{
					_findRoad = false;
				}
			}
		}		
	}

	/// <summary>
	/// Cleared by setMapArray when some item is unusable, and set back to true by findRoad once it
	/// has read it.
	/// </summary>
	private bool _findRoad = true;
	
	//是否有可消除的卡牌
	public bool findRoad()
	{

		// Reports whether some single swap would make a run of three. For the first such swap
		// found it calls addHintArray with the column and row of the item to move and of the cell
		// it should go to. A missing grid, or any unusable item, counts as true without a search.
		if(DDPLogic.s_Instance.objArray == null ){
			return true;
		}
        if(DDPLogic.s_Instance.objArray.Count <= 0 )
        {
            return true;
        }
		setMapArray ();
		if(_findRoad == false)
		{
			_findRoad = true;
			return true;
		}
        
		//横行扫描
		for(int i=0;i<ROWS;i++)
		{
			// In the horizontal pass, a pair at j and j+1 looks for a same-coloured item that
			// could move into j-1 or j+2 from the row above, the row below or two cells along. A
			// pattern at j and j+2 looks for one that could fill j+1. Example: colour 2 at (1,3)
			// and (1,4) with 2 at (0,2) calls addHintArray(2,0,2,1), moving (0,2) into (1,2).
			for(int j=0;j<COLS-1;j++)
			{
				int posColor=DDPLogic.s_Instance.objArray[i][j].ballColor;
				// mapArray here holds the colours setMapArray has just copied from objArray.
				if(posColor==mapArray[i][j+1])
				{
					if(i-1>=0 && j-1>=0 && posColor == DDPLogic.s_Instance.objArray[i-1][j-1].ballColor){
						addHintArray(j-1,i-1,j-1,i);
						return true;
					}else if(i-1>=0 && j+2<=COLS-1 &&  posColor ==DDPLogic.s_Instance.objArray[i-1][j+2].ballColor){
						addHintArray(j+2,i-1,j+2,i);
						return true;
					}else if(j-2>=0 && posColor ==DDPLogic.s_Instance.objArray[i][j-2].ballColor){
						addHintArray(j-2,i,j-1,i);
						return true;
					}else if(j+3<=COLS-1 && posColor ==DDPLogic.s_Instance.objArray[i][j+3].ballColor){
						addHintArray(j+3,i,j+2,i);
						return true;
					}else if(i+1<=ROWS-1 && j-1>=0 &&  posColor ==DDPLogic.s_Instance.objArray[i+1][j-1].ballColor){
						addHintArray(j-1,i+1,j-1,i);
						return true;
					}else if(i+1<=ROWS-1 && j+2<=COLS-1 &&  posColor ==DDPLogic.s_Instance.objArray[i+1][j+2].ballColor){
						addHintArray(j+2,i+1,j+2,i);
						return true;
					}
				}else if(j+2<=COLS-1 && posColor ==DDPLogic.s_Instance.objArray[i][j+2].ballColor){
					if(i-1>=0 && posColor ==DDPLogic.s_Instance.objArray[i-1][j+1].ballColor){
						addHintArray(j+1,i-1,j+1,i);
						return true;
					}else if(i+1<=ROWS-1 && posColor ==DDPLogic.s_Instance.objArray[i+1][j+1].ballColor){
						addHintArray(j+1,i+1,j+1,i);
						return true;
					}else if(j-1>=0 && posColor == DDPLogic.s_Instance.objArray[i][j-1].ballColor){
						addHintArray(j+2,i,j+1,i);
						return true;
					}else if(j+3 < COLS && posColor == DDPLogic.s_Instance.objArray[i][j+3].ballColor){
						addHintArray(j,i,j+1,i);
						return true;
					}
				}
				
			}
		}
		//竖行扫描
		for(int j=0;j<COLS;j++)
		{
			// The vertical pass mirrors the horizontal one with rows and columns swapped. Example:
			// colour 4 at (0,5) and (1,5) with 4 at (2,6) calls addHintArray(6,2,5,2), moving
			// (2,6) into (2,5).
			for(int i=0;i<ROWS-1;i++)
			{
				int posColor=DDPLogic.s_Instance.objArray[i][j].ballColor;
				if(posColor==DDPLogic.s_Instance.objArray[i+1][j].ballColor)
				{
					if(i-2>=0 && posColor == DDPLogic.s_Instance.objArray[i-2][j].ballColor){
						addHintArray(j,i-2,j,i-1);
						return true;
					}else if(i-1>=0 && j-1>=0 && posColor ==DDPLogic.s_Instance.objArray[i-1][j-1].ballColor){
						addHintArray(j-1,i-1,j,i-1);
						return true;
					}else if(i-1>=0 && j+1<=COLS-1 && posColor == DDPLogic.s_Instance.objArray[i-1][j+1].ballColor){
						addHintArray(j+1,i-1,j,i-1);
						return true;
					}else if(i+2<=ROWS-1 && j-1>=0 && posColor == DDPLogic.s_Instance.objArray[i+2][j-1].ballColor){
						addHintArray(j-1,i+2,j,i+2);
						return true;
					}else if(i+2<=ROWS-1 && j+1<=COLS-1 && posColor == DDPLogic.s_Instance.objArray[i+2][j+1].ballColor){
						addHintArray(j+1,i+2,j,i+2);
						return true;
					}else if(i+3<=ROWS-1 && posColor == DDPLogic.s_Instance.objArray[i+3][j].ballColor){
						addHintArray(j,i+3,j,i+2);
						return true;
					}
				}else if(i+2<=ROWS-1 && posColor == DDPLogic.s_Instance.objArray[i+2][j].ballColor){
					if(j-1>=0 && posColor == DDPLogic.s_Instance.objArray[i+1][j-1].ballColor){
						addHintArray(j-1,i+1,j,i+1);
						return true;
					}else if(j+1<=COLS-1 && posColor ==DDPLogic.s_Instance.objArray[i+1][j+1].ballColor){
						addHintArray(j+1,i+1,j,i+1);
						return true;
					}else if(i-1>=0 && posColor ==DDPLogic.s_Instance.objArray[i-1][j].ballColor){
						addHintArray(j,i+2,j,i+1);
						return true;
					}else if(i+3<=ROWS-1 && posColor ==DDPLogic.s_Instance.objArray[i+3][j].ballColor){
						addHintArray(j,i,j,i+1);
						return true;
					}
				}
			}
		}
		// No such swap exists, and the hint markers are left as they were.
		return false;
	}

	void addHintArray(int c1 , int r1 , int c2 , int r2)
	{
		// Takes column before row for each cell but stores the keys as "row_col". It acts only
		// while HintBool is true and clears the flag, so one request places one hint; later
		// findRoad calls return true without moving the markers until HintBool is set again.
		if(HintBool == true){
			HintBool = false;
			hintArray.Clear();
			hintArray.Add(r1+"_"+c1);
			hintArray.Add(r2+"_"+c2);
			showHint(c1 , r1 , c2 , r2);
		}

	}



	public bool HintBool ;

    GameObject Hint_1 = null ;
    GameObject Hint_2 = null ;


	UIAtlas atlas  ;
	public void showHint(int c1 , int r1 , int c2 , int r2)
	{
		// The two markers are made once, as children of DDPLogic's game object, each playing a
		// one-frame Soldier2D animation from the hint atlas; later calls only show and move them.
		// Each marker sits 45 units above its item's model and 35 lower in z.
		if (Hint_1 == null && Hint_2 == null) {
			atlas = FightPreloadManager.Instance.GetHint ().GetComponent<UIAtlas> ();
			Hint_1 = NGUITools.AddChild (DDPLogic.s_Instance.gameObject);
			Hint_2 = NGUITools.AddChild (DDPLogic.s_Instance.gameObject);
			Soldier2D go = Hint_1.AddComponent<Soldier2D>() ;
			Soldier2D gg = Hint_2.AddComponent<Soldier2D>() ;
			FrameVO frameCell = new FrameVO ();
			frameCell.FrameName = "tishi";
			frameCell.FramePlayNum = -1;
			frameCell.FrameTotalNum = 1;
			List<FrameVO> list = new List<FrameVO> ();
			list.Add (frameCell);
			go.Init (atlas , list , 12 , false  , 0 , 0);
			gg.Init (atlas , list , 12 , false  , 0 , 0);
			go.Play ("tishi"); 
			gg.Play ("tishi"); 
		}
		SetHint(true);
		SoldierItemModel temp1 = DDPLogic.s_Instance.objArray [r1] [c1];
		SoldierItemModel temp2 = DDPLogic.s_Instance.objArray [r2] [c2];
	
		Vector3 pos1 = temp1.m_Model.transform.position + new Vector3 (0.0f, 45.0f, 0.0f);
		Vector3 pos2 = temp2.m_Model.transform.position + new Vector3 (0.0f, 45.0f, 0.0f);
		Hint_1.transform.position = pos1 + new Vector3 (0.0f, 0.0f, -35.0f);
		Hint_2.transform.position = pos2 + new Vector3 (0.0f, 0.0f, -35.0f);
	}

	public void SetHint(bool showHint)
	{
		// Does nothing until showHint has created both markers.
		if(Hint_1 != null && Hint_2 != null){
        	Hint_1.SetActive(showHint);
        	Hint_2.SetActive(showHint);
		}
	}

	public void ClearHit()
	{
		// Destroys both markers, and the next showHint call creates new ones.
		if(Hint_1 != null && Hint_2 != null){
			UnityEngine.Object.Destroy(Hint_1);
			UnityEngine.Object.Destroy(Hint_2);
		}
		Hint_1 = null;
		Hint_2 = null;
	}

	public bool getActiveSelf
	{
		get{
			Debug.Log("Hint_1 == " + Hint_1);
			// Reads Hint_1 directly, so it throws a NullReferenceException before showHint has run
			// or after ClearHit.
			return Hint_1.activeSelf;
		}
	}

	public bool UserGuideHintBool;
	public void UserGuideNeedHideHintAt()
	{
		UserGuideHintBool = true;
		SetHint(false);
	}

	public void UserGuideNeedShowHintAt()
	{
		UserGuideHintBool = false;
		DDPLogic.s_Instance.showHint ();
	}

	public void CancelSetHint(int row, int col)
	{
		// row and col are not used: the markers are hidden and DDPLogic is asked for a new hint.
		SetHint(false);
		DDPLogic.s_Instance.showHint ();
	}
	private Dictionary<int, List<int>> dicType = new Dictionary<int, List<int>>();
	public Dictionary<int, List<int>> getBigSkillArr()
	{
		// Maps each colour to skill codes from the latest scan. A row run of four or more adds 1,
		// and five or more also adds 2. When such a run crosses a column run, that colour's codes
		// are replaced by sortArr's codes for the crossing. A shorter row run appends sortArr's
		// codes for each of its crossing items, and a column run of four or more adds 1. Runs of
		// the same colour share one list; for example, an uncrossed row run of five in colour 3
		// gives {3: [1, 2]}.
		dicType.Clear ();
		bigSkill.Clear ();
		int i = 0;
		List<SoldierItemModel> temp = new List<SoldierItemModel>();
		for(i = 0; i < cancelSkillRowArray.Count; i++)
		{
			temp = cancelSkillRowArray[i];
			if(temp.Count >= 4){
				bigSkill.Add(temp);
	
				if(dicType.ContainsKey(temp[0].ballColor))
				{
					dicType[temp[0].ballColor].Add(1);
				}
				else
				{
					dicType.Add(temp[0].ballColor,new List<int>());
					dicType[temp[0].ballColor].Add(1);
				}

				// 5个的横向
				if (temp.Count >= 5)
				{
					dicType[(temp[0].ballColor)].Add(2);
				}

				for(int j=0;j<temp.Count;j++){
					for(int k=0;k<cancelSkillColArray.Count;k++){
						List<SoldierItemModel> temp2 = cancelSkillColArray[k];
						if(temp2.IndexOf(temp[j]) != -1){
							// Clear drops the 1 and 2 just added, along with any codes stored
							// earlier for this colour.
							dicType[(temp[0].ballColor)].Clear();
							dicType[(temp[0].ballColor)].AddRange(sortArr(temp,temp2,temp[j]));
							break;
						}
					}
				}
			}else{
				for(int j=0;j<temp.Count;j++){
					for(int k=0;k<cancelSkillColArray.Count;k++){
						List<SoldierItemModel> temp2 = cancelSkillColArray[k];
						if(temp2.IndexOf(temp[j]) != -1){
							if(dicType.ContainsKey(temp[0].ballColor))
							{
								dicType[temp[0].ballColor].AddRange(sortArr(temp,temp2,temp[j]));
							}
							else
							{
								dicType.Add(temp[0].ballColor,new List<int>(sortArr(temp,temp2,temp[j])));
							}
							break;
						}
					}
				}
			}
			
		}

		for (i = 0; i < cancelSkillColArray.Count; i++)
		{
			temp = cancelSkillColArray [i];
			if (temp.Count >= 4) {
				if (dicType.ContainsKey (temp [0].ballColor)) {
					dicType [temp [0].ballColor].Add (1);
				} else {
					dicType.Add (temp [0].ballColor, new List<int> ());
					dicType [temp [0].ballColor].Add (1);
				}
			}
		}
		
		return dicType;
    }

	private List<int> listItemType = new List<int>();
    List<int> sortArr(List<SoldierItemModel> arr,List<SoldierItemModel> sinArr,SoldierItemModel solider){
		
		// The returned list is the shared field listItemType, cleared on every call, so callers
		// copy it with AddRange or new List before calling again. Length codes come first: 1 and 2
		// for a row of five or more, or 1 when either line has four or more.
		listItemType.Clear ();
		if(arr.Count >= 5)
		{
			listItemType.Add (1);
			listItemType.Add (2);
		}
		else if(arr.Count >= 4 || sinArr.Count >= 4)
		{
			listItemType.Add(1);
		}
		bool isRight = false,isLeft = false,isUp = false , isDown = false;
		int upNumber = 0, downNumber = 0, leftNumber = 0, rightNumber = 0;
		SoldierItemModel temp;
		// leftNumber counts row items with a larger column than solider and rightNumber those with
		// a smaller one; upNumber counts column items with a larger row and downNumber those with
		// a smaller one.
		for(int i = 0;i < arr.Count;i++){
			temp = arr[i];
			if(solider._col < temp._col){
                isLeft = true;
                leftNumber++;
			}
			if(solider._col > temp._col){
                isRight = true;
                rightNumber++;
			}
		 }
		
		for (int i = 0; i < sinArr.Count; i++) {
			temp = sinArr[i];
			if(solider._row < temp._row){
                isUp = true;
                upNumber++;
			}
			if(solider._row > temp._row){
                downNumber++;
                isDown = true;
			}
		}

		// When solider has items on both sides in either line, code 4 is added if a row side and a
		// column side each have two or more items, and code 3 is added unless the row has exactly
		// one item on each side and the column has items on both sides. Otherwise both lines end
		// at solider and code 4 is added. Example: a row of three with solider in the middle,
		// crossing a column of three that starts at solider, gives left 1, right 1, up 2 and down
		// 0, hence [3]; two threes meeting at a shared end give [4].
		if(isRight && isLeft || isUp && isDown)
		{
			if(rightNumber >= 2 || leftNumber >= 2)
			{
				if(downNumber >= 2 || upNumber >= 2)
					listItemType.Add(4);
			}
			if(!(rightNumber == 1 && leftNumber == 1 && downNumber >= 1 && upNumber >= 1))
				listItemType.Add(3);
		}
		else
		{
			listItemType.Add(4);
		}

			isRight = false ;
			isLeft = false ;
			isDown = false ;
			isUp = false ;
        return listItemType;
    }


    public void Destroy()
    {
        // Clears and nulls the collections and the four ball fields, after which any method
        // touching them throws, so the instance must not be used again. hintArray, dicType and the
        // hint markers are left as they are.
        mapArray.Clear();
        mapArray = null;

		cancelArray.Clear ();
        cancelArray = null;

        if (TempCancelList != null) {
            TempCancelList.Clear();
        }
        TempCancelList = null ;

		cancelSkillColArray.Clear();
		cancelSkillColArray = null;

		cancelSkillRowArray.Clear();
		cancelSkillRowArray = null;

		bigSkillItemArr.Clear ();
		bigSkillItemArr = null;

		bigSkill.Clear();
		bigSkill = null;


        ball = null;
        ball_1 = null;
        ball_2 = null;
        ball_3 = null;
    }
}
