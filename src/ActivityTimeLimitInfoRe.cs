/*
 * Describes one time-limited activity for the wire: a number, the remaining time as a long, and an
 * icon type and number. Four label-count-list groups follow for quest, time-left, rate and reward
 * entries. setSequnce lays these out in a fixed order, each count registered directly before its
 * list, and all four lists declare ActivityCommonItemInfoRe elements.
 * QueryActivityTimeLimitInfoResp uses this class for its awardInfo elements, and the other members
 * read or write single fields without checks.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 限时活动信息实体类
/// 类创建于：2013-3-12 15:38:13
/// </summary>
public class ActivityTimeLimitInfoRe : MessageBody
{
	/**  活动编号  */
	private int activityNo;
	/**  活动剩余时间  */
	private long activityTime;
	/**  活动图标类型（对应ActivityIconTypeConstant）  */
	private byte iconType;
	/**  活动图标编号  */
	private string iconNo;
	/**  任务名  */
	private string questInfo;
	/// <summary>
	/// Tied to questList only through the third addObjectArray argument; nothing here keeps it
	/// equal to the list's Count.
	/// </summary>
	private int questListSize;
	private List<object> questList;
	/**  时间限制名  */
	private string timeLeftInfo;
	/// <summary>
	/// Count for the time-left group, the one group this class has that ActivityAchievementInfoRe
	/// and ActivityEverydayInfoRe lack.
	/// </summary>
	private int timeLeftListSize;
	private List<object> timeLeftList;
	/**  比率名  */
	private string rateInfo;
	private int rateListSize;
	private List<object> rateList;
	/**  奖励名  */
	private string rewardInfo;
	private int rewardListSize;
	/// <summary>
	/// Like the other lists, null until its setter runs.
	/// </summary>
	private List<object> rewardList;

	public ActivityTimeLimitInfoRe ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	* 报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("activityNo", 0);
				// activityTime is the only long field in this file and goes through the same add
				// call as the int and byte fields.
				ps.add ("activityTime", 0);
				ps.add ("iconType", 0);
				ps.addString ("iconNo", "flashCode", 0);
				ps.addString ("questInfo", "flashCode", 0);
				ps.add ("questListSize", 0);
				ps.addObjectArray ("questList", "ActivityCommonItemInfoRe", "questListSize");
				ps.addString ("timeLeftInfo", "flashCode", 0);
				ps.add ("timeLeftListSize", 0);
				// The time-left group sits between the quest and rate groups; moving it changes
				// the position of every later entry in the sequence.
				ps.addObjectArray ("timeLeftList", "ActivityCommonItemInfoRe", "timeLeftListSize");
				ps.addString ("rateInfo", "flashCode", 0);
				ps.add ("rateListSize", 0);
				ps.addObjectArray ("rateList", "ActivityCommonItemInfoRe", "rateListSize");
				ps.addString ("rewardInfo", "flashCode", 0);
				ps.add ("rewardListSize", 0);
				ps.addObjectArray ("rewardList", "ActivityCommonItemInfoRe", "rewardListSize");
	}


	
	public int getActivityNo ()
	{
		return activityNo;
	}
	
	public void setActivityNo (int activityNo)
	{
		this.activityNo = activityNo;
	}
	
	public long getActivityTime ()
	{
		return activityTime;
	}
	
	/// <summary>
	/// Stored as given, so a zero or negative remaining time is not rejected here.
	/// </summary>
	public void setActivityTime (long activityTime)
	{
		this.activityTime = activityTime;
	}
	
	public byte getIconType ()
	{
		return iconType;
	}
	
	public void setIconType (byte iconType)
	{
		this.iconType = iconType;
	}
	
	public string getIconNo ()
	{
		return iconNo;
	}
	
	public void setIconNo (string iconNo)
	{
		this.iconNo = iconNo;
	}
	
	public string getQuestInfo ()
	{
		return questInfo;
	}
	
	public void setQuestInfo (string questInfo)
	{
		this.questInfo = questInfo;
	}
	
	public int getQuestListSize ()
	{
		return questListSize;
	}
	
	public void setQuestListSize (int questListSize)
	{
		this.questListSize = questListSize;
	}
	
	public List<object> getQuestList ()
	{
		return questList;
	}
	
	public void setQuestList (List<object> list)
	{
		this.questList = list;
	}
	
	public string getTimeLeftInfo ()
	{
		return timeLeftInfo;
	}
	
	public void setTimeLeftInfo (string timeLeftInfo)
	{
		this.timeLeftInfo = timeLeftInfo;
	}
	
	public int getTimeLeftListSize ()
	{
		return timeLeftListSize;
	}
	
	public void setTimeLeftListSize (int timeLeftListSize)
	{
		this.timeLeftListSize = timeLeftListSize;
	}
	
	public List<object> getTimeLeftList ()
	{
		return timeLeftList;
	}
	
	public void setTimeLeftList (List<object> list)
	{
		// Only the list reference changes; call setTimeLeftListSize with the matching count as
		// well.
		this.timeLeftList = list;
	}
	
	public string getRateInfo ()
	{
		return rateInfo;
	}
	
	public void setRateInfo (string rateInfo)
	{
		this.rateInfo = rateInfo;
	}
	
	public int getRateListSize ()
	{
		return rateListSize;
	}
	
	public void setRateListSize (int rateListSize)
	{
		this.rateListSize = rateListSize;
	}
	
	public List<object> getRateList ()
	{
		return rateList;
	}
	
	public void setRateList (List<object> list)
	{
		this.rateList = list;
	}
	
	public string getRewardInfo ()
	{
		return rewardInfo;
	}
	
	public void setRewardInfo (string rewardInfo)
	{
		this.rewardInfo = rewardInfo;
	}
	
	public int getRewardListSize ()
	{
		return rewardListSize;
	}
	
	public void setRewardListSize (int rewardListSize)
	{
		this.rewardListSize = rewardListSize;
	}
	
	public List<object> getRewardList ()
	{
		return rewardList;
	}
	
	public void setRewardList (List<object> list)
	{
		this.rewardList = list;
	}





	
}
