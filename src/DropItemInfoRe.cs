/// <summary>
/// One dropped item: its kind, number and amount.
/// </summary>
public class DropItemInfoRe : MessageBody
{
	/**  物品类型  */
	private byte itemType;
	/**  物品编号  */
	private int no;
	/**  物品数量  */
	private int num;

	public DropItemInfoRe ()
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
				ps.add ("no", 0);
				ps.add ("num", 0);
	}

	
	public byte getItemType ()
	{
		return itemType;
	}
	
	public void setItemType (byte itemType)
	{
		this.itemType = itemType;
	}
	
	public int getNo ()
	{
		return no;
	}
	
	public void setNo (int no)
	{
		this.no = no;
	}
	
	public int getNum ()
	{
		return num;
	}
	
	public void setNum (int num)
	{
		this.num = num;
	}
}
