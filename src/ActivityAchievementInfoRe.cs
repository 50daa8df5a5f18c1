/*
 * Holds one achievement-activity entry as a MessageBody whose field order is set in setSequnce: an
 * activity number, an icon type and number, a difficulty, then three groups for quest, rate and
 * reward. Each group is a text label, then a count, then a list of ActivityCommonItemInfoRe
 * elements. The fields are plain private storage behind get/set pairs, and
 * QueryActivityAchievementInfoResp names this class as the element type of its
 * achievementInfoList.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 活动成就信息实体类
/// 类创建于：2013-1-4 10:0:9
/// </summary>
public class ActivityAchievementInfoRe : MessageBody
{
	/**  活动编号  */
	private int activityNo;
	/**  活动图标类型（对应ActivityIconTypeConstant）  */
	private byte iconType;
	/**  活动图标编号  */
	private string iconNo;
	/**  难度  */
	private int difficluty;
	/**  任务名  */
	private string questInfo;
	/// <summary>
	/// Element count for questList, kept in its own field rather than taken from questList.Count,
	/// so whoever fills the list must set both.
	/// </summary>
	private int questListSize;
	/// <summary>
	/// Null until a setter runs, since the constructor assigns nothing; entries are typed object
	/// and are not checked here against the declared element class.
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

	public ActivityAchievementInfoRe ()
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
				// iconType is a byte but goes through the same add call as the int fields, because
				// add is not given the field's type.
				ps.add ("iconType", 0);
				ps.addString ("iconNo", "flashCode", 0);
				ps.add ("difficluty", 0);
				ps.addString ("questInfo", "flashCode", 0);
				ps.add ("questListSize", 0);
				// The third argument names questListSize, registered on the line above. The
				// element class is passed as a string, so the compiler does not check it against
				// ActivityCommonItemInfoRe.
				ps.addObjectArray ("questList", "ActivityCommonItemInfoRe", "questListSize");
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
	
	public int getDifficluty ()
	{
		return difficluty;
	}
	
	public void setDifficluty (int difficluty)
	{
		this.difficluty = difficluty;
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
	
	/// <summary>
	/// Stores the reference as given and leaves questListSize alone, so a 3-entry list with
	/// questListSize still 0 leaves the two fields disagreeing.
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
