using System.Collections.Generic;

/// <summary>
/// The equipment held by the player: the reply to the equipment query (42369), 42370; DataServiceUpdate puts the list into ClientData.EquipInfoList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryEquipResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  装备数量  */
	private int equipListSize;
	/**  装备列表  */
	private List<object> equipList;

	public QueryEquipResp ()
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
				ps.add ("equipListSize", 0);
				ps.addObjectArray ("equipList", "EquipInfoRe", "equipListSize");
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getEquipListSize ()
	{
		return equipListSize;
	}
	
	public void setEquipListSize (int equipListSize)
	{
		this.equipListSize = equipListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are EquipInfoRe.
	/// </summary>
	public List<object> getEquipList ()
	{
		return equipList;
	}
	
	public void setEquipList (List<object> list)
	{
		this.equipList = list;
	}
}
