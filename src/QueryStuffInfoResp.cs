using System.Collections.Generic;

/// <summary>
/// The materials held by the player.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryStuffInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  材料数量  */
	private int stuffListSize;
	/**  材料列表  */
	private List<object> stuffList;

	/// <summary>
	/// Reply to the stuff query (0xA114) that StuffInfoState forwards; the list goes to
	/// ClientData.RefreshStuffInfo.
	/// </summary>
	public QueryStuffInfoResp ()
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
				ps.add ("stuffListSize", 0);
				ps.addObjectArray ("stuffList", "StuffInfoRe", "stuffListSize");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getStuffListSize ()
	{
		return stuffListSize;
	}
	
	public void setStuffListSize (int stuffListSize)
	{
		this.stuffListSize = stuffListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are StuffInfoRe.
	/// </summary>
	public List<object> getStuffList ()
	{
		return stuffList;
	}
	
	public void setStuffList (List<object> list)
	{
		this.stuffList = list;
	}



	
}
