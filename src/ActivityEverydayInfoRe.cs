/*
 * Describes one daily activity as a MessageBody: a number, an activity type, an icon type and
 * number, and quest and title labels. Three label-count-list groups follow for quest, rate and
 * reward entries. setSequnce fixes this order, registering each count field just before the list
 * that refers to it and declaring each list's elements as ActivityCommonItemInfoRe.
 * QueryActivityEverydayInfoResp names this class for its awardInfo elements, and every other
 * member gets or sets one private field.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 每日活动信息实体类
/// 类创建于：2013-1-4 10:15:36
/// </summary>
public class ActivityEverydayInfoRe : MessageBody
{
	/**  活动编号  */
	private int activityNo;
	/**  活动类型（对应ActivityTypeConstant）  */
	private byte activityType;
	/**  活动图标类型（对应ActivityIconTypeConstant）  */
	private byte iconType;
	/**  活动图标编号  */
	private string iconNo;
	/**  任务名  */
	private string questInfo;
	/**  标题名  */
	private string titleInfo;
	/// <summary>
	/// Count read together with questList in setSequnce; it is a separate field, so setQuestList
	/// leaves it unchanged.
	/// </summary>
	private int questListSize;
	/// <summary>
	/// Starts null; entries are held as object and nothing here checks them against the declared
	/// element class.
	/// </summary>
	private List<object> questList;
	/**  比率名  */
	private string rateInfo;
	private int rateListSize;
	private List<object> rateList;
	/**  奖励名  */
	private string rewardInfo;
	private int rewardListSize;
	private List<object> rewardList;

	public ActivityEverydayInfoRe ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 报文协议
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("activityNo", 0);
				// activityType comes second, ahead of the icon fields, which is where this layout
				// departs from ActivityAchievementInfoRe's.
				ps.add ("activityType", 0);
				ps.add ("iconType", 0);
				ps.addString ("iconNo", "flashCode", 0);
				ps.addString ("questInfo", "flashCode", 0);
				// titleInfo sits between questInfo and questListSize, so the quest label and its
				// count are not next to each other in this layout.
				ps.addString ("titleInfo", "flashCode", 0);
				ps.add ("questListSize", 0);
				ps.addObjectArray ("questList", "ActivityCommonItemInfoRe", "questListSize");
				ps.addString ("rateInfo", "flashCode", 0);
				ps.add ("rateListSize", 0);
				ps.addObjectArray ("rateList", "ActivityCommonItemInfoRe", "rateListSize");
				ps.addString ("rewardInfo", "flashCode", 0);
				ps.add ("rewardListSize", 0);
				// The reward group closes the sequence; an entry added after this line comes last.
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
	
	public byte getActivityType ()
	{
		return activityType;
	}
	
	public void setActivityType (byte activityType)
	{
		this.activityType = activityType;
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
	
	public string getTitleInfo ()
	{
		return titleInfo;
	}
	
	public void setTitleInfo (string titleInfo)
	{
		this.titleInfo = titleInfo;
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
	
	/// <summary>
	/// Replaces the list reference only, so a caller storing 2 entries must also call
	/// setQuestListSize(2).
	/// </summary>
	public void setQuestList (List<object> list)
	{
		this.questList = list;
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
