/*
 * Answers an achievement-activity query with a result code and a counted list whose elements
 * setSequnce declares as ActivityAchievementInfoRe. Each of those elements carries three nested
 * ActivityCommonItemInfoRe lists. The count and the list are separate fields with independent
 * setters.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 查询成就活动响应
/// 类创建于：2013-1-4 10:3:12
/// </summary>
public class QueryActivityAchievementInfoResp : MessageBody
{
	/** 结果 */
	private int result;
	
	/** 成就活动信息列表 */
	private int achievementInfoListSize;
	private List<object> achievementInfoList;
	
	public QueryActivityAchievementInfoResp ()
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
				ps.add ("result", 0);
				ps.add ("achievementInfoListSize", 0);
				// The third argument names achievementInfoListSize, registered on the line before.
				ps.addObjectArray ("achievementInfoList", "ActivityAchievementInfoRe", "achievementInfoListSize");
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getAchievementInfoListSize ()
	{
		return achievementInfoListSize;
	}
	
	public void setAchievementInfoListSize (int achievementInfoListSize)
	{
		this.achievementInfoListSize = achievementInfoListSize;
	}
	
	public List<object> getAchievementInfoList ()
	{
		return achievementInfoList;
	}
	
	public void setAchievementInfoList (List<object> list)
	{
		this.achievementInfoList = list;
	}


	
}
