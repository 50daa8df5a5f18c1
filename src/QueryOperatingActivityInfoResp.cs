/// <summary>
/// 
/// @version 
/// 类创建于：2013-4-11 23:32:19
/// </summary>
public class QueryOperatingActivityInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	
	/** role目前开启的活动  */
	private string activityTypes;
	
	/// <summary>
	/// Two fields, result and then activityTypes, keep their defaults (0 and null) until set.
	/// </summary>
	public QueryOperatingActivityInfoResp ()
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
				// activityTypes is one string, not a counted list, so however many activities it
				// names share this single entry.
				ps.addString ("activityTypes", "flashCode", 0);
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public string getActivityTypes ()
	{
		return activityTypes;
	}
	
	public void setActivityTypes (string activityTypes)
	{
		this.activityTypes = activityTypes;
	}



	
}
