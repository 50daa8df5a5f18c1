/*
 * Keeps the fight's progress counter. Each stratIndiMove call, while isOk is true, increments
 * count_indi, tells FightEnemyCountManager to update and passes the new count to the reward panel
 * if one is set. The static max string is written to gamelabel as "/max" only once, in Start, so
 * setMax must be called before then for the label to show it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyNumLogic : MonoBehaviour {

    public int _bossCount = 0;
    public int count_indi = 0;
    public static EnemyNumLogic m_self;
    public RewardsPanel mRewardPanel = null;
    private static string max = "";
    public GameObject gamelabel;
  
    List<Vector3> sPoint = new List<Vector3>();
    bool _isOk = true;
    	
	void Start () {
        m_self = this;
        Init();
	}
    void Init()
    {
        gamelabel.transform.GetComponent<UILabel>().text = "/" + max;
    }
    public static string setMax
    {
        set { max = value; }
    }
	 public void stratIndiMove()
    {
       
        if (_isOk)
        {
            count_indi++;
            FightEnemyCountManager._self.setChangeEnemtCount();
            if (mRewardPanel != null)
            {
                mRewardPanel.ChangeEnemyCount(count_indi);//交由窗体处理
            }
        }
      
    }
    //当BOSS战时OK
    public bool isOk
    {
        get { return _isOk; }
        set { _isOk = value; }
      
    }
    public void clearInfo(string max)
    {
        count_indi = 0;
    }

    void OnDestroy()
    {
        gamelabel = null;
        mRewardPanel = null;
        count_indi = 0;
        sPoint.Clear();
        sPoint = null;
        m_self = null;
    }
}
