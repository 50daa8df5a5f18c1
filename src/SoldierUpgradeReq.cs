using System.Collections.Generic;

/// <summary>
/// Feed items to a hero's troop to level it (41731).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SoldierUpgradeReq : MessageBody
{
	/**  英雄id  */
	private long heroId;
	/**  道具数量  */
	private int itemListCount;
	/**  道具列表  */
	private List<object> itemList;

	/// <summary>
	/// Request 41731 from UIC_37_TroopLevelUp: the hero, then the count and the fed items.
	/// </summary>
	public SoldierUpgradeReq ()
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
				ps.add ("heroId", 0);
				ps.add ("itemListCount", 0);
				ps.addObjectArray ("itemList", "ItemInfoForSoldierUpgradeRe", "itemListCount");
	}


	
	public long getHeroId ()
	{
		return heroId;
	}
	
	public void setHeroId (long heroId)
	{
		this.heroId = heroId;
	}
	
	public int getItemListCount ()
	{
		return itemListCount;
	}
	
	public void setItemListCount (int itemListCount)
	{
		this.itemListCount = itemListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are ItemInfoForSoldierUpgradeRe.
	/// </summary>
	public List<object> getItemList ()
	{
		return itemList;
	}
	
	public void setItemList (List<object> list)
	{
		this.itemList = list;
	}



	
}
