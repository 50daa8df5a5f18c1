using System.Collections.Generic;

/// <summary>
/// The shop item list (42306).
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryItemResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  商品数量  */
	private int queryItemReListCount;
	/**  商品列表  */
	private List<object> queryItemReList;

	/// <summary>
	/// Reply 42306 to the item query 42305, read by UIC_20_Charge.
	/// </summary>
	public QueryItemResp ()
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
				ps.add ("queryItemReListCount", 0);
				ps.addObjectArray ("queryItemReList", "QueryItemRe", "queryItemReListCount");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getQueryItemReListCount ()
	{
		return queryItemReListCount;
	}
	
	public void setQueryItemReListCount (int queryItemReListCount)
	{
		this.queryItemReListCount = queryItemReListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are QueryItemRe.
	/// </summary>
	public List<object> getQueryItemReList ()
	{
		return queryItemReList;
	}
	
	public void setQueryItemReList (List<object> list)
	{
		this.queryItemReList = list;
	}



	
}
