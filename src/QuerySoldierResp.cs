using System.Collections.Generic;
/// <summary>
/// Reply 41730 to the troop query (41729, no body): the role's troop types and their levels
/// (QuerySoldierRe), kept in ClientData.SoldierReList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QuerySoldierResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  兵种数量  */
	private int soldierListSize;
	/**  兵种列表  */
	private List<object> soldierList;

	public QuerySoldierResp ()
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
		ps.add ("soldierListSize", 0);
		ps.addObjectArray ("soldierList", "QuerySoldierRe", "soldierListSize");
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public int getSoldierListSize ()
	{
		return soldierListSize;
	}

	public void setSoldierListSize (int soldierListSize)
	{
		this.soldierListSize = soldierListSize;
	}

	public List<object> getSoldierList ()
	{
		return soldierList;
	}

	public void setSoldierList (List<object> soldierList)
	{
		this.soldierList = soldierList;
	}
}
