/// <summary>
/// 查询新手引导信息返回
/// @version 
/// 类创建于：2013-4-11 12:16:58
/// </summary>
public class QueryGuideInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	
	/** 完成的步骤 */
	private string rate;

	/// <summary>
	/// result starts at 0 and rate at null, since the constructor assigns nothing.
	/// </summary>
	public QueryGuideInfoResp ()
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
				// rate goes through addString, like the label fields of the activity classes,
				// rather than add.
				ps.addString ("rate", "flashCode", 0);
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public string getRate ()
	{
		return rate;
	}
	
	public void setRate (string rate)
	{
		this.rate = rate;
	}



	
}
