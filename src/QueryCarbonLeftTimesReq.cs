/// <summary>
/// Asks for the challenges left on the stages listed as "c,s;c,s".
/// </summary>
public class QueryCarbonLeftTimesReq : MessageBody
{
	/**  副本信息  */
	private string carbonInfo;

	public QueryCarbonLeftTimesReq ()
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
				ps.addString ("carbonInfo", "flashCode", 0);
	}

	
	public string getCarbonInfo ()
	{
		return carbonInfo;
	}
	
	public void setCarbonInfo (string carbonInfo)
	{
		this.carbonInfo = carbonInfo;
	}
}
