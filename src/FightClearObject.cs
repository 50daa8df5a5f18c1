/*
 * Tracks soldier objects registered through setAddList and destroys them when a fight ends. Every
 * four seconds a self-rescheduling Invoke rebuilds the list, keeping only entries that still exist
 * and are active. ClearObject prunes the list the same way and cancels the timer without
 * restarting it. It then destroys each remaining soldier, along with its parent when that parent
 * has a CavalrySquad, and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightClearObject : MonoBehaviour {

    public static FightClearObject _self;

    List<GameObject> _soldierTarget = new List<GameObject>(); //士兵场景对象存储Key:ID

    float times = 4f;

    void Awake()
    {
        _self = this;
    }

	void Start () 
    {
        Invoke("updateListObject", times);
	}

    private void updateListObject()
    {
        // StopInvoke cancels the pending call, so the next one must be scheduled again here to
        // keep the four-second cycle.
        _soldierTarget = StopInvoke();
        Invoke("updateListObject", times);
    }
    /// <summary>
    /// 当有大量单位死亡时
    /// </summary>
    List<GameObject> StopInvoke()
    {
        CancelInvoke("updateListObject"); // 停止嗲用 updateListObject
        List<GameObject> list = new List<GameObject>();
        int count = _soldierTarget.Count;
        GameObject obj;
        for (int i = 0; i < count; i++)
        {
            obj = _soldierTarget[i];
            // Destroyed objects compare equal to null in Unity, so they are dropped along with
            // inactive ones.
            if (obj == null)
                continue;
            if (obj.activeSelf)
            {
                list.Add(obj);
            }
        
        }
        return list;
    }

    public void ClearObject()
    {
        Debug.LogError("/退出战斗清除缓存对象");
        _soldierTarget = StopInvoke();
        Debug.LogError("_soldierTarget.Count == " + _soldierTarget.Count);
        // Each pass removes index 0, so the loop ends once every pruned entry has been destroyed.
        while (_soldierTarget.Count > 0)
        {
         
            GameObject soldier = _soldierTarget[0];
            if (soldier.transform.parent.gameObject.GetComponent<CavalrySquad>() != null)
            {
                GameObject squad = soldier.transform.parent.gameObject;
                soldier.transform.parent = soldier.transform.parent.gameObject.transform.parent;
                iTween.Stop(soldier);
                Destroy(soldier);//清除士兵
                Destroy(squad);//清除兵团
                _soldierTarget.RemoveAt(0);
            }
            else
            { 
                iTween.Stop(soldier);
                Destroy(soldier);//清除士兵
            
                _soldierTarget.RemoveAt(0);
            }
            soldier = null;
        }

        _soldierTarget.Clear();
        Resources.UnloadUnusedAssets();
    }

    void OnDestroy()
    {
        _soldierTarget = null;
        _self = null;
     
    }

    public GameObject setAddList
    {
        set
        {
            // Duplicates are ignored, so registering the same soldier twice keeps one entry.
            if (!_soldierTarget.Contains(value))
            {
                _soldierTarget.Add(value);
            }
        }
    
    }
}
