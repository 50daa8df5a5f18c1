/*
 * Carries the server's answer to an activity award: a result code, an integer value, a reward
 * label, and a counted list whose elements setSequnce declares as ActivityAwardInfoRe. The list
 * and its count are separate fields with independent setters, so both must be set for them to
 * agree.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version Sender:Server Receiver:Client
/// 类创建于：2013-1-22 17:13:20
/// </summary>
public class ActivityAwardResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  传递真实数值  */
	private int value;
	/**  奖励名  */
	private string rewardInfo;
	private int rewardListSize;
	private List<object> rewardList;

	public ActivityAwardResp ()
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
				ps.add ("value", 0);
				ps.addString ("rewardInfo", "flashCode", 0);
				ps.add ("rewardListSize", 0);
				// Here the element type is ActivityAwardInfoRe, which has no isExist byte, unlike
				// the ActivityCommonItemInfoRe elements of the activity info lists.
				ps.addObjectArray ("rewardList", "ActivityAwardInfoRe", "rewardListSize");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getValue ()
	{
		return value;
	}
	
	public void setValue (int value)
	{
		this.value = value;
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
