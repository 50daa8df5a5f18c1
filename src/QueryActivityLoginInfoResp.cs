/*
 * Answers a login-activity query with a result code, a counted list of ActivityLoginInfoRe
 * entries, and then two bytes for the current day and the claim flag. Unlike the other query
 * responses here, scalar fields come after the list in setSequnce, so currentDay and canAward
 * follow the list's entries.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 查询登陆活动响应
/// 类创建于：2013-1-4 10:32:52
/// </summary>
public class QueryActivityLoginInfoResp : MessageBody
{
	/** 结果 */
	private int result;
	
	/** 登陆活动信息*/
	private int awardInfoCount;
	private List<object> awardInfo;
	
	/** 当前登陆的天数(时间到了后再登陆的天数) */
	private byte currentDay;
	
	/** 当前天是否领取了还是可以领取了(标记是否显示The login bonus has been claimed today.) */
	private byte canAward;
	
	public QueryActivityLoginInfoResp ()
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
				ps.add ("awardInfoCount", 0);
				ps.addObjectArray ("awardInfo", "ActivityLoginInfoRe", "awardInfoCount");
				// currentDay and canAward are added after addObjectArray; moving them above it
				// would change their position relative to the list.
				ps.add ("currentDay", 0);
				ps.add ("canAward", 0);
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getAwardInfoCount ()
	{
		return awardInfoCount;
	}
	
	public void setAwardInfoCount (int awardInfoCount)
	{
		this.awardInfoCount = awardInfoCount;
	}
	
	public List<object> getAwardInfo ()
	{
		return awardInfo;
	}
	
	public void setAwardInfo (List<object> list)
	{
		this.awardInfo = list;
	}
	
	public byte getCurrentDay ()
	{
		return currentDay;
	}
	
	/// <summary>
	/// currentDay is a byte, so it holds values from 0 to 255.
	/// </summary>
	public void setCurrentDay (byte currentDay)
	{
		this.currentDay = currentDay;
	}
	
	public byte getCanAward ()
	{
		return canAward;
	}
	
	public void setCanAward (byte canAward)
	{
		this.canAward = canAward;
	}


	
}
