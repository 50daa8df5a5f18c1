/// <summary>
/// One item of the endless-fight shop: number, amount, price and currency.
/// </summary>
public class InfiniteItemInfoRe : MessageBody
{
	/**  物品编号  */
	private int no;
	/**  物品数量  */
	private int num;
	/**  价格  */
	private int price;
	/**  货币类型（1 金币）  */
	private int costType;

	public InfiniteItemInfoRe ()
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
				ps.add ("no", 0);
				ps.add ("num", 0);
				ps.add ("price", 0);
				ps.add ("costType", 0);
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
	
	public int getPrice ()
	{
		return price;
	}
	
	public void setPrice (int price)
	{
		this.price = price;
	}
	
	public int getCostType ()
	{
		return costType;
	}
	
	public void setCostType (int costType)
	{
		this.costType = costType;
	}
}
