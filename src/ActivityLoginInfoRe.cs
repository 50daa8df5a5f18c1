/// <summary>
/// 
/// @version 登陆活动信息实体类
/// 类创建于：2013-1-4 10:29:3
/// </summary>
public class ActivityLoginInfoRe : MessageBody
{
	/**  活动第几天(1、2、3)  */
	private int day;
	/**  奖励物品类型（对应AwardRewardItemType）  */
	private byte itemType;
	/**  物品编号  */
	private int  itemNo;
	/**  物品数量  */
	private int itemNum;

	/// <summary>
	/// Element type for QueryActivityLoginInfoResp's awardInfo list; all four fields start at 0
	/// because this constructor sets nothing.
	/// </summary>
	public ActivityLoginInfoRe ()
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
				ps.add ("day", 0);
				// itemType is a byte while day, itemNo and itemNum are int, yet all four go
				// through the same add call.
				ps.add ("itemType", 0);
				ps.add ("itemNo", 0);
				ps.add ("itemNum", 0);
	}


	
	public int getDay ()
	{
		return day;
	}
	
	/// <summary>
	/// No range check: day is stored as given, whatever value it holds.
	/// </summary>
	public void setDay (int day)
	{
		this.day = day;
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
	
	public int getItemNum ()
	{
		return itemNum;
	}
	
	public void setItemNum (int itemNum)
	{
		this.itemNum = itemNum;
	}



	
}
