/// <summary>
/// One item spent on a soldier upgrade, inside SoldierUpgradeReq.
/// </summary>
public class ItemInfoForSoldierUpgradeRe : MessageBody
{
	/**  物品类型  */
	private byte itemType;
	/**  物品编号  */
	private int itemNo;
	/**  数量  */
	private int count;

	public ItemInfoForSoldierUpgradeRe ()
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
				ps.add ("itemType", 0);
				ps.add ("itemNo", 0);
				ps.add ("count", 0);
	}

	
	public byte getItemType ()
	{
		return itemType;
	}
	
	public void setItemType (byte itemType)
	{
		this.itemType = itemType;
	}
	
	public int getItemNo ()
	{
		return itemNo;
	}
	
	public void setItemNo (int itemNo)
	{
		this.itemNo = itemNo;
	}
	
	public int getCount ()
	{
		return count;
	}
	
	public void setCount (int count)
	{
		this.count = count;
	}
}
