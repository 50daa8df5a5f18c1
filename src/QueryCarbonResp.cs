/// <summary>
/// Reply 41474 to the campaign progress query (41473, no body): the chapter and the stage in it
/// that the role has reached (1-based), kept in RoleDataService.RoleCarbonData.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryCarbonResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  当前副本  */
	private int carbonIndex;
	/**  当前子副本  */
	private int subCarbonIndex;

	public QueryCarbonResp ()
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
		ps.add ("carbonIndex", 0);
		ps.add ("subCarbonIndex", 0);
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public int getCarbonIndex ()
	{
		return carbonIndex;
	}

	public void setCarbonIndex (int carbonIndex)
	{
		this.carbonIndex = carbonIndex;
	}

	public int getSubCarbonIndex ()
	{
		return subCarbonIndex;
	}

	public void setSubCarbonIndex (int subCarbonIndex)
	{
		this.subCarbonIndex = subCarbonIndex;
	}
}
