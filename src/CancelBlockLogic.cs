/*
 * Collects pieces on the 4 by 7 board held in DDPLogic.s_Instance.objArray so a skill can remove
 * them, then hands them to the board to cancel. CanceBlockSkill clears the hint at the chosen cell
 * and picks a pattern by type: a row and column, every piece of one colour, a 3 by 3 box, or a
 * list of offsets. Each pattern clears cancelArray, adds each eligible piece, sets its
 * mIsKilledBySkill flag, appends the deduplicated list to the map's cancelArray and calls
 * cancelBlock(1). CanceHeroRelativeSoldiers does the same by colour and also raises each chosen
 * piece's attack.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CancelBlockLogic : MonoBehaviour {

	SoldierItemModel soldier;
	/// <summary>
	/// Scratch list shared by all patterns; each one clears it first, so it only holds the result
	/// of the latest call.
	/// </summary>
	public List<SoldierItemModel> cancelArray = new List<SoldierItemModel>();
	
	List<SoldierItemModel> positionList = new List<SoldierItemModel>();
	/// <summary>
	/// For type 5 or any value not listed, only the hint is cleared; nothing is collected or
	/// cancelled.
	/// </summary>
	public void CanceBlockSkill(int row, int col, int type, string range)
	{
		DDPLogic.s_Instance.map.CancelSetHint(row, col);
		switch(type)
		{
			case 1:
				OneRowCol(row, col, type);
			break;
			case 2:
				alikeType(row, col);
			break;
			case 3:
				CanceBlockBox(row, col);
			break;
			case 4:
				CanceAny(row, col, range);
			break;
			case 5:
			break;
		}
	}
	
	//上下左右消除
	public  void OneRowCol(int row, int col, int type)
	{
		cancelArray.Clear ();
		// Passing -1 for row or col skips that sweep, so a single line can be cleared on its own.
		if (row != -1) {
			for (int i = 0; i < 7; i++) {
				soldier = DDPLogic.s_Instance.objArray [row] [i];
				// A piece is eligible only if it exists, has a model, is not already queued, is
				// active and movable, has a nonzero colour, and passes checkIs and FillMapIs.
				if (soldier == null || soldier.m_Model == null || soldier.IsInCancalArray || !soldier.soldierStatus || soldier.soldierIsCanMove == false || soldier._ballColor == 0 || soldier.checkIs == false || soldier.FillMapIs == false || soldier.checkIs == false) {
					continue;
				}
				if (soldier.mIsKilledBySkill) {
					continue;
				}
				// Setting the flag at once stops the column pass from taking the crossing cell
				// again, e.g. row 2, col 3 yields the 7 cells of row 2 plus 3 more from column 3.
				soldier.mIsKilledBySkill = true;
				cancelArray.Add (soldier);
			}
		}
		if (col != -1) {
			for (int i = 0; i < 4; i++) {
				soldier = DDPLogic.s_Instance.objArray [i] [col];
				if (soldier == null || soldier.m_Model == null || soldier.IsInCancalArray || !soldier.soldierStatus || soldier.soldierIsCanMove == false || soldier._ballColor == 0 || soldier.checkIs == false || soldier.FillMapIs == false || soldier.checkIs == false) {
					continue;
				}
				if (soldier.mIsKilledBySkill) {
					continue;
				}
				soldier.mIsKilledBySkill = true;
				cancelArray.Add (soldier);
			}
		}
		DDPLogic.s_Instance.map.cancelArray.AddRange(removeSome());
		DDPLogic.s_Instance.cancelBlock(1);

	}
	
	
	//寻找同色块
	private void alikeType(int row, int col)
	{
		cancelArray.Clear();

		// The target cell must hold a piece, because its colour is read with no null check; if
		// eligible, that piece matches itself and is collected too.
		SoldierItemModel soldierBlock = DDPLogic.s_Instance.objArray[row][col];
		SoldierItemModel soldier;
		int	colorTipy = soldierBlock._ballColor;
		for(int i = 0; i < 4;i++)
		{
			for(int j = 0; j < 7 ; j++)
			{
				soldier = DDPLogic.s_Instance.objArray[i][j];
				// Here checkIs and FillMapIs are tested on the target piece, not the scanned one,
				// so nothing is collected when the target fails them.
				if(soldier == null || soldier.m_Model == null || soldier.IsInCancalArray ||  soldier.soldierStatus == false || soldier.soldierIsCanMove == false  || soldier._ballColor == 0 || soldierBlock.checkIs == false || soldierBlock.FillMapIs == false || soldierBlock.checkIs == false){
					continue;
				}
				if(colorTipy == soldier._ballColor)
				{
					if (soldier.mIsKilledBySkill) {
						continue;
					}
					soldier.mIsKilledBySkill = true;
					cancelArray.Add(soldier);
				}
			}
		}
		DDPLogic.s_Instance.map.cancelArray.AddRange(removeSome());
		DDPLogic.s_Instance.cancelBlock(1);
	}
	
	
	//区域方块 row上1下1左1右1 col
	private void CanceBlockBox(int row, int col)
	{
		cancelArray.Clear();
		SoldierItemModel soldier;
		// The loops run from row-1 to row+1 and from col-1 to col+1, skipping cells off the board,
		// e.g. row 0, col 6 keeps only (0,5), (0,6), (1,5) and (1,6).
		int rowMax = (row - 1) + 3;
		int colMax = (col - 1) + 3;
		for(int i = row - 1; i < rowMax; i++)
		{
			for(int j = col - 1; j < colMax; j++)
			{
				if(i < 0 || j < 0 || i > 3 || j > 6)
				{
					continue;
				}
				soldier = DDPLogic.s_Instance.objArray[i][j];
				if(soldier == null || soldier.m_Model == null || soldier.IsInCancalArray ||  soldier.soldierStatus == false || soldier.soldierIsCanMove == false || soldier._ballColor == 0 || soldier.checkIs == false || soldier.FillMapIs == false || soldier.checkIs == false)
				{
					continue;
				}
				if (soldier.mIsKilledBySkill) {
					continue;
				}
				soldier.mIsKilledBySkill = true;
				cancelArray.Add(soldier);
			}
		}
		DDPLogic.s_Instance.map.cancelArray.AddRange(removeSome());
		DDPLogic.s_Instance.cancelBlock(1);
	}
	
	//任意消除
	private void CanceAny(int row, int col, string range)
	{
		cancelArray.Clear();
		// range is a comma-separated list of "rowOffset_colOffset" pairs relative to the target,
		// e.g. "0_1,-1_0" at row 2, col 3 selects (2,4) and (1,3); a token with no underscore or a
		// non-integer part throws.
		string[] rangeArray = range.Split(',');
		SoldierItemModel soldier;
		int thisRow = 0;
		int thisCol = 0;
		for(int i = 0; i < rangeArray.Length; i++)
		{
			string[] thisRange = rangeArray[i].Split('_');
			thisRow = row + int.Parse(thisRange[0]);
			thisCol = col + int.Parse(thisRange[1]);
			if(thisRow < 0 || thisCol < 0 || thisRow > 3 || thisCol > 6)
			{
				continue;
			}
			soldier = DDPLogic.s_Instance.objArray[thisRow][thisCol];
			if(soldier == null || soldier.m_Model == null  || soldier.IsInCancalArray ||  soldier.soldierStatus == false || soldier.soldierIsCanMove == false || soldier._ballColor == 0 || soldier.checkIs == false || soldier.FillMapIs == false || soldier.checkIs == false)
			{
				continue;
			}
			if (soldier.mIsKilledBySkill) {
				continue;
			}
			soldier.mIsKilledBySkill = true;
			cancelArray.Add(soldier);
		}
		DDPLogic.s_Instance.map.cancelArray.AddRange(removeSome());
		DDPLogic.s_Instance.cancelBlock(1);
	}
	
	//去掉重复的
	public List<SoldierItemModel> removeSome()
	{
		// Keeps the first occurrence of each piece, in order, using List.Contains, so the cost
		// grows with the square of the list length.
		int cancelArrayLen = cancelArray.Count;
		List<SoldierItemModel> otherList = new List<SoldierItemModel> ();
		for(int i = 0; i < cancelArrayLen; i++)
		{
			if(!otherList.Contains(cancelArray[i]))
			{
				otherList.Add (cancelArray[i]);
			}
		}
		return otherList;
	}
	
	public  void CanceHeroRelativeSoldiers(int soldierType, float attackMul)
	{
		cancelArray.Clear();
		SoldierItemModel soldier = null;
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 7; j++)
			{
				soldier = DDPLogic.s_Instance.objArray[i][j];
				// Matches on the ballColor property rather than _ballColor, and does not skip
				// pieces another skill has already flagged.
				if (soldier != null && soldier.ballColor == soldierType)
				{
					if (soldier == null || soldier.m_Model == null || soldier.IsInCancalArray || soldier.soldierStatus == false || soldier.soldierIsCanMove == false || soldier._ballColor == 0 || soldier.checkIs == false || soldier.FillMapIs == false || soldier.checkIs == false)
					{
						continue;
					}
					// Clearing soldierStatus makes the eligibility test reject this piece on a
					// later call, so its attack is raised only once.
					soldier.soldierStatus = false;
					soldier.mIsKilledBySkill = true;
					// Attack is multiplied by 1 + attackMul and truncated, e.g. 7 with 0.5 gives
					// 10.5, stored as 10.
					float cancelAttack = (soldier.GetsoldierItemInfoVo.attack * (1 + attackMul));
					soldier.GetsoldierItemInfoVo.attack = (int)(cancelAttack);

					cancelArray.Add(soldier);
				}
			}
		}
		DDPLogic.s_Instance.map.cancelArray.AddRange(removeSome());
		DDPLogic.s_Instance.cancelBlock(1);
	}
}
