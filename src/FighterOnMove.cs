/*
 * Moves soldier models with linear iTween tweens and handles what happens when each move ends.
 * OnmoveOver moves a soldier to a point 90 units lower at its own speed, then plays a die effect
 * and destroys it. rideFighterUpdate moves a soldier over a time set by its row and distance,
 * naming update and completion callbacks. OnmoveAttAim moves a soldier at its own speed, then
 * attAimOnMove stops its walk and hands it to the given FighterCol to attack. iTween calls every
 * callback by name on this GameObject, so the callback method names must match the strings passed
 * to iTween.Hash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FighterOnMove : MonoBehaviour
{
	//单例
	public static FighterOnMove m_Instence;

	private EnemyItemModel enemy;

    /// <summary>
    /// Holds the list last passed to rideFighterUpdate; it is the caller's own list, not a copy.
    /// </summary>
    private List<BaseItemModel> _arrObj = new List<BaseItemModel>();

	void Start()
	{
		m_Instence = this;

	}

    public void OnmoveOver(SoldierItemModel soldierItemModel, Vector3 position)
    {
        // The target is shifted 90 units down on y before the distance and duration are measured.
        position += new Vector3(0.0f, -90.0f, 0.0f);
        soldierItemModel.animation2D.Play("walk");
        float distance=Vector3.Distance(soldierItemModel.m_Model.transform.position, position);
        float _Time;
        if (distance >= 150)
        {
            _Time = soldierItemModel._row * .3f + .5f;
        }
        else
        {
            _Time = soldierItemModel._row * .3f + 0.1f;
        }
        // The model moves 2 units along -z before the tween, and the runtime below is measured
        // after that shift.
        soldierItemModel.m_Model.transform.position += new Vector3(0.0f, 0.0f, -2.0f);


        if (soldierItemModel.m_Model.GetComponent<ModelControl>().Effect != null)
        {
            soldierItemModel.m_Model.GetComponent<ModelControl>().Effect.SetActive(true);
        }

        // Duration comes from speed: 300 units at speed 100 take 3 seconds, and the linear ease
        // keeps that speed constant.
        float _runtime = Vector3.Distance(soldierItemModel.m_Model.transform.position, position) / soldierItemModel.GetsoldierItemInfoVo.speed;

        // At the end, iTween calls OnmoveComplete on this manager and passes the soldier as the
        // parameter.
        iTween.MoveTo(soldierItemModel.m_Model, iTween.Hash("time", _runtime, "position", position, "oncomplete", "OnmoveComplete", "oncompletetarget", gameObject, "oncompleteparams", soldierItemModel, "easeType", iTween.EaseType.linear));
    }


    public void OnmoveComplete(SoldierItemModel soldierItemModel)
    {
        // The model may have been deactivated or destroyed during the move; in that case the
        // soldier is left alone.
        if (soldierItemModel.m_Model != null && soldierItemModel.m_Model.activeSelf)
        {
            if (ShootArrowLogic.Instance != null)
            {
                AttackEffect.m_This.awayEffect("Effect_Die", soldierItemModel.soldierPar, soldierItemModel.m_Model, 2);
            }

            if (soldierItemModel.m_Model.GetComponent<ModelControl>().Effect != null)
            {
                soldierItemModel.m_Model.GetComponent<ModelControl>().Effect.SetActive(false);
            }
            soldierItemModel.DestroyGameObject();
        }
    }


    //快速移动
    public void rideFighterUpdate(SoldierItemModel soldierItemModel, Vector3 position, List<BaseItemModel> arrObj)
    {
        if (soldierItemModel == null)
        {
            return;
        }
        _arrObj = arrObj;
        soldierItemModel.animation2D.Play("walk");
        float distance = Vector3.Distance(soldierItemModel.m_Model.transform.position, position);
        float _Time;
        // Duration here depends on row, not speed: row 2 at 200 units gives 2*0.3+0.5 = 1.1 s, and
        // at 100 units it gives 0.7 s.
        if (distance >= 150)
        {
            _Time = soldierItemModel._row * .3f + .5f;
        }
        else
        {
            _Time = soldierItemModel._row * .3f + 0.1f;
        }
        
        if (soldierItemModel.m_Model.GetComponent<ModelControl>().Effect != null)
        {
            soldierItemModel.m_Model.GetComponent<ModelControl>().Effect.SetActive(true);
        }

         soldierItemModel.m_Model.transform.position += new Vector3(0.0f, 0.0f, -2.0f);

        // The update and completion callbacks both receive the soldier and are looked up by name
        // on this GameObject.
        iTween.MoveTo(soldierItemModel.m_Model, iTween.Hash("time", _Time, "position", position, "oncomplete", "OnrideFighterComplete", "oncompletetarget", gameObject, "oncompleteparams", soldierItemModel, "onupdate", "onMoveUpdate", "onupdatetarget", gameObject, "onupdateparams", soldierItemModel, "easeType", iTween.EaseType.linear));
    }

    //远程攻击
    public void OnmoveAttAim(SoldierItemModel soldierItemModel, Vector3 position,FighterCol fighterCol)
    {
        float distance_ = Vector3.Distance(soldierItemModel.m_Model.transform.position, position);
        float _Time_;
        if (distance_ >= 150)
        {
            _Time_ = soldierItemModel._row * .1f + .5f;
        }
        else
        {
            _Time_ = soldierItemModel._row * .1f + 0.1f;
        }
        soldierItemModel.animation2D.Play("walk");
        // The order is fixed: index 0 holds the FighterCol and index 1 the soldier, which is how
        // attAimOnMove reads them.
        ArrayList obj = new ArrayList();
        obj.Add(fighterCol);
        obj.Add(soldierItemModel);
        // Like OnmoveOver, this move uses distance divided by speed as the tween time.
        float _runtime = Vector3.Distance(soldierItemModel.m_Model.transform.position, position) / soldierItemModel.GetsoldierItemInfoVo.speed;

        if (soldierItemModel.m_Model.GetComponent<ModelControl>().Effect != null)
        {
            soldierItemModel.m_Model.GetComponent<ModelControl>().Effect.SetActive(true);
        }

        // This move shifts +1 on z, the opposite direction from the other two moves.
        soldierItemModel.m_Model.transform.position += new Vector3(0.0f, 0.0f, 1.0f);
        iTween.MoveTo(soldierItemModel.m_Model, iTween.Hash("time", _runtime, "position", position, "oncomplete", "attAimOnMove", "oncompletetarget", gameObject, "oncompleteparams", obj, "easeType", iTween.EaseType.linear));
    }

    //移动结束后攻击目标
    void attAimOnMove(ArrayList arrayList)
    {
        SoldierItemModel soldierItemModel = arrayList[1] as SoldierItemModel;
        soldierItemModel.animation2D.Play("nomal");
        if (soldierItemModel.m_Model.GetComponent<ModelControl>().Effect != null)
        {
            soldierItemModel.m_Model.GetComponent<ModelControl>().Effect.SetActive(false);
        }
        (arrayList[0] as FighterCol).attAim(arrayList[1] as SoldierItemModel);
    }


	void OnDestroy()
	{
		m_Instence = null;

        // Clear empties the list object passed to rideFighterUpdate, so the caller also sees it
        // emptied.
        _arrObj.Clear();
        _arrObj = null;
    }
}
