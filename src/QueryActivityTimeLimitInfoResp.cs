/*
 * Answers a time-limited activity query with a result code and a counted awardInfo list whose
 * elements are declared as ActivityTimeLimitInfoRe. setSequnce registers awardInfoCount before the
 * list that names it. The setters store each field on its own, so the count and the list must be
 * set separately.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 
/// 类创建于：2013-3-12 15:37:59
/// </summary>
public class QueryActivityTimeLimitInfoResp : MessageBody
{
	/** 结果 */
	private int result;
	
	/** 活动信息 */
	private int awardInfoCount;
	private List<object> awardInfo;
	
	public QueryActivityTimeLimitInfoResp ()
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
				ps.addObjectArray ("awardInfo", "ActivityTimeLimitInfoRe", "awardInfoCount");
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


	
}
