using System.Collections.Generic;

/// <summary>
/// The props held by the player: the reply to the props query (42353), 42354; DataServiceUpdate puts the list into ClientData.PropInfoList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryPropResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  道具数量  */
	private int propListSize;
	/**  道具列表  */
	private List<object> propList;

	public QueryPropResp ()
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
				ps.add ("propListSize", 0);
				ps.addObjectArray ("propList", "PropInfoRe", "propListSize");
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getPropListSize ()
	{
		return propListSize;
	}
	
	public void setPropListSize (int propListSize)
	{
		this.propListSize = propListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are PropInfoRe.
	/// </summary>
	public List<object> getPropList ()
	{
		return propList;
	}
	
	public void setPropList (List<object> list)
	{
		this.propList = list;
	}
}
