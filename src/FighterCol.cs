/*
 * Moves one column of soldiers toward the enemies in the same column and hands off to the melee
 * attack. Assigning fightCol destroys the soldiers already held, stores the new list and runs
 * Init. Init takes the soldier at _step as the lead and collects active enemies above `row` in the
 * lead's column through getAimObj. It then sends every active soldier to a point chosen from the
 * sand check, the presence of a target and the lead's skill. OnmoveAttAim receives this instance,
 * and attAim, once called for the lead, attaches a FighterLogic that gets this instance's soldier
 * and enemy lists. row must be set before fightCol, because the setter runs Init at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FighterCol
{
    /// <summary>
    /// Lead soldier, taken from _fightCol[_step]. Its column decides which enemies are searched,
    /// and its skill decides how the whole column moves.
    /// </summary>
    private SoldierItemModel _playerBall;
    /// <summary>
    /// Target enemy chosen by Init, or null when none lies below row in the lead's column.
    /// </summary>
    private EnemyItemModel _enemyItemModel;
    /// <summary>
    /// Index of the lead soldier in _fightCol. It is set to 0 here and by clearObj.
    /// </summary>
    private int _step = 0;
    private List<BaseItemModel> _fightCol = new List<BaseItemModel>();
    public List<BaseItemModel> fightCol
    {
        // Each current element is cast to SoldierItemModel and destroyed before the new list is
        // stored, so the list must hold only soldiers. Init then runs immediately, so row must
        // already be set, as FighterLogic does when it builds a new FighterCol.
        set
        {
            for (int i = 0; i < _fightCol.Count; i++)
            {
                (_fightCol[i] as SoldierItemModel).DestroyGameObject();
            }
            _fightCol.Clear();
            _fightCol = value;
            Init();
        }
        get
        {
            return _fightCol;
        }
    }

    /// <summary>
    /// Active enemies in the lead's column, in ascending row order. FighterLogic reverses this same
    /// list in place.
    /// </summary>
    private List<BaseItemModel> _arrObj = new List<BaseItemModel>();
    /// <summary>
    /// Exclusive upper bound of the enemy rows searched by getAimObj.
    /// </summary>
    private int _row = 0;

    /// <summary>
    /// Enemy positions appended by getAimObj. The list is not cleared there, so it grows across
    /// calls until clearObj.
    /// </summary>
    private List<Vector3> _arrV = new List<Vector3>();

    public int row
    {
        get
        {
            return _row;
        }
        set
        {
            _row = value;
        }
    }

    private void Init()
    {
        DDPLogic.s_Instance.fillMap();
        // An empty column still triggers fillMap but moves nobody.
        if (_fightCol.Count <= 0)
        {
            return;
        }
        _playerBall = _fightCol[_step] as SoldierItemModel;
        // getAimObj reads _playerBall._col, so it must come after the lead is assigned.
        getAimObj();
        if (_arrObj.Count > 0)
        {
            // Rows were added in ascending order, so the last entry is the enemy with the highest
            // row below row. For example, row 4 with enemies at rows 1 and 3 picks row 3.
            int n = _arrObj.Count - 1;
            _enemyItemModel = _arrObj[n] as EnemyItemModel;
            // A target whose own _row lies past row is dropped, which leaves the column with no
            // target.
            if (_enemyItemModel._row > row)
            {
                _enemyItemModel = null;
            }
        }
        else
        {
            _enemyItemModel = null;
        }
      
        for (int i = 0; i < _fightCol.Count; i++)
        {
            // Soldiers without an active model are skipped entirely.
            if ((_fightCol[i] as SoldierItemModel).m_Model != null && (_fightCol[i] as SoldierItemModel).m_Model.activeSelf)
            {
                // In a sand column the soldier heads to the enemy grid point keyed 3_col, raised
                // 50 units and keeping its own z, whatever the target is.
                if (InitiativeEnemySkill._Instance.HasColSand((_fightCol[i] as SoldierItemModel)._col))
                {
                    Vector3 goalPoint1 = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint(3 + "_" + (_fightCol[i] as SoldierItemModel)._col);
                    Vector3 goalPoint = new Vector3(goalPoint1.x, goalPoint1.y + 50, (_fightCol[i] as SoldierItemModel).m_Model.transform.position.z);
                    FighterOnMove.m_Instence.OnmoveOver(_fightCol[i] as SoldierItemModel, goalPoint);
                }
                else
                {
                    // With no target, the soldier moves straight up to the Top marker's height and
                    // keeps its x and z.
                    if (_enemyItemModel == null)
                    {//<!-Name=2号原地移动到屏幕顶端-->
                        if ((_fightCol[i] as SoldierItemModel).m_Model != null && (_fightCol[i] as SoldierItemModel).m_Model.activeSelf)
                        {
                            Vector3 goalPoint = new Vector3((_fightCol[i] as SoldierItemModel).m_Model.transform.position.x, StaticPoint.m_self.Top.transform.position.y, (_fightCol[i] as SoldierItemModel).m_Model.transform.position.z);
                            FighterOnMove.m_Instence.OnmoveOver(_fightCol[i] as SoldierItemModel, goalPoint);
                        }
                    }
                    else
                    {
                        // The skill is read from the lead, not from each soldier, so the column
                        // moves as one. Any other skill leaves the soldiers in place while a
                        // target exists.
                        if (_playerBall.GetsoldierItemInfoVo.skill == "rideSoldier")
                        {
                            Vector3 goalPoint = new Vector3((_fightCol[i] as SoldierItemModel).m_Model.transform.position.x, StaticPoint.m_self.Top.transform.position.y, (_fightCol[i] as SoldierItemModel).m_Model.transform.position.z);
                            FighterOnMove.m_Instence.rideFighterUpdate(_fightCol[i] as SoldierItemModel, goalPoint, _arrObj);
                        }
                        else if (_playerBall.GetsoldierItemInfoVo.skill == "fighter")
                        {//<!-Name=1号原地移动到第一个怪物身边-->
                            if ((_fightCol[i] as SoldierItemModel).m_Model != null && (_fightCol[i] as SoldierItemModel).m_Model.activeSelf)
                            {
                                // If the part of ModelName before the first underscore is boss,
                                // the point comes from BossPointList, keyed by target row and this
                                // soldier's column. Otherwise the point is the target's position.
                                // Both points are lowered 35 units.
                                string[] arr = _enemyItemModel.ModelName.Split('_');
                                if (arr[0] == "boss")
                                {
                                    Vector3 _BossgoalPoint = EnemyItemManager.m_Instence._attackSceneView.BossPointList[_enemyItemModel._row + "_" + (_fightCol[i] as SoldierItemModel)._col];
                                    _BossgoalPoint.y -= 35;
                                    FighterOnMove.m_Instence.OnmoveAttAim(_fightCol[i] as SoldierItemModel, _BossgoalPoint, this);
                                }
                                else
                                {
                                    Vector3 _goalPoint = Vector3.zero;
                                    _goalPoint = _enemyItemModel.m_Model.transform.position;
                                    _goalPoint.y -= 35;
                                    FighterOnMove.m_Instence.OnmoveAttAim(_fightCol[i] as SoldierItemModel, _goalPoint, this);
                                }
                            }
                            else
                            {
                                Debug.LogError("数组里面有空的m_Model= " + (_fightCol[i] as SoldierItemModel).m_Model);
                            }
                        } 
                    }
                }
            }
        }
    }
    /// <summary>
    /// Performs the same ride update as Init's rideSoldier branch for every active soldier, without
    /// the sand check.
    /// </summary>
    private void rideFighterLine()
    {
        for (int i = 0; i < _fightCol.Count; i++)
        {
            if ((_fightCol[i] as SoldierItemModel).m_Model != null && (_fightCol[i] as SoldierItemModel).m_Model.activeSelf)
            {
                Vector3 goalPoint = new Vector3((_fightCol[i] as SoldierItemModel).m_Model.transform.position.x, StaticPoint.m_self.Top.transform.position.y, (_fightCol[i] as SoldierItemModel).m_Model.transform.position.z);
                FighterOnMove.m_Instence.rideFighterUpdate(_fightCol[i] as SoldierItemModel, goalPoint, _arrObj);
            }
        }
    }

    /// <summary>
    /// Performs the same moves as Init's fighter branch without the sand or skill checks.
    /// _enemyItemModel must be non-null, since its ModelName is read for each soldier.
    /// </summary>
    private void fighterLine()
    {
        for (int i = 0; i < _fightCol.Count; i++)
        {
           
                if ((_fightCol[i] as SoldierItemModel).m_Model != null && (_fightCol[i] as SoldierItemModel).m_Model.activeSelf)
                {
                    string[] arr = _enemyItemModel.ModelName.Split('_');
                    if (arr[0] == "boss")
                    {
                        Vector3 _BossgoalPoint = EnemyItemManager.m_Instence._attackSceneView.BossPointList[_enemyItemModel._row + "_" + (_fightCol[i] as SoldierItemModel)._col];
                        _BossgoalPoint.y -= 35;
                        FighterOnMove.m_Instence.OnmoveAttAim(_fightCol[i] as SoldierItemModel, _BossgoalPoint, this);
                    }
                    else
                    {
                        Vector3 _goalPoint = Vector3.zero;
                        _goalPoint = _enemyItemModel.m_Model.transform.position;
                        _goalPoint.y -= 35;
                        FighterOnMove.m_Instence.OnmoveAttAim(_fightCol[i] as SoldierItemModel, _goalPoint, this);
                    }
                }
                else
                {
                    Debug.LogError("数组里面有空的m_Model= " + (_fightCol[i] as SoldierItemModel).m_Model);
                }
            
        }
    }

    /// <summary>
    /// Looks up keys row_col for rows 0 to row-1 in the lead's column and keeps only enemies with
    /// statusMove and an active model. It needs _playerBall set, and a row of 0 or less finds
    /// nothing.
    /// </summary>
    public void getAimObj()
    {
        _arrObj.Clear();
        for (int i = 0; i < row; i++)
        {
            string str = i + "_" + _playerBall._col;
            if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                EnemyItemModel enemyItemModel = EnemyItemManager.m_Instence._enemyObj[i + "_" + _playerBall._col];
                if (enemyItemModel.statusMove && enemyItemModel.m_Model != null && enemyItemModel.m_Model.activeSelf)
                {
                    _arrObj.Add(enemyItemModel);
                    _arrV.Add(enemyItemModel.m_Model.transform.position);
                }
            }
        }
    }

    public void attAim(SoldierItemModel obj)
    {
        for (int i = 0; i < _fightCol.Count; i++)
        {
            if (_fightCol[i] == obj)
                _fightCol[i] = obj;
        }

        // Only the lead starts the fight. Its model gets one FighterLogic, reused if present,
        // which receives this instance's own soldier and enemy lists rather than copies.
        if (_playerBall == obj && _fightCol.Count > 0)
        {
            FighterLogic _fighterLogic;
            if (_playerBall.m_Model.GetComponent<FighterLogic>() == null)
            {
                _fighterLogic = _playerBall.m_Model.AddComponent<FighterLogic>();
            }
            else
            {
                _fighterLogic = _playerBall.m_Model.GetComponent<FighterLogic>();
            }
            _fighterLogic.attackObject(_playerBall, _fightCol, _arrObj);
        }
      
    }

    /// <summary>
    /// Sends every soldier in the given list straight up to the Top marker's height. Every element
    /// must be a SoldierItemModel with a model, as neither is checked.
    /// </summary>
    public void OnMovePoint(List<BaseItemModel> arrObj)
    {
        for (int i = 0; i < arrObj.Count; i++)
        {
            Vector3 goalPoint = new Vector3((arrObj[i] as SoldierItemModel).m_Model.transform.position.x, StaticPoint.m_self.Top.transform.position.y, (arrObj[i] as SoldierItemModel).m_Model.transform.position.z);
            FighterOnMove.m_Instence.OnmoveOver(arrObj[i] as SoldierItemModel, goalPoint);
        }
    }

    public List<BaseItemModel> arrObj
    {
        get
        {
            return _arrObj;
        }
    }

    public List<Vector3> arrV
    {
        get
        {
            return _arrV;
        }
    }

    /// <summary>
    /// Both lists are set to null, so getAimObj fails and arrObj and arrV return null afterwards.
    /// </summary>
    public void clearObj()
    {
        _playerBall = null;
        _enemyItemModel = null;
        _arrObj.Clear();
        _arrObj = null;
        _arrV.Clear();
        _arrV = null;
        _step = 0;
        _row = 0;
    }
}
