/// <summary>
/// One shop item: number, name, description, price and first-purchase flag.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryItemRe : MessageBody
{
	/**  商品编号  */
	private int no;
	/**  商品名称  */
	private string name;
	/**  商品描述  */
	private string detail;
	/**  价格  */
	private float price;
	/**  是否首充 1是  */
	private int isFirst;

	/// <summary>
	/// Element of QueryItemResp. The price is a float: UIC_20_Charge casts it to int.
	/// </summary>
	public QueryItemRe ()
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
				ps.addString ("name", "flashCode", 0);
				ps.addString ("detail", "flashCode", 0);
				ps.add ("price", 0);
				ps.add ("isFirst", 0);
	}


	
	public int getNo ()
	{
		return no;
	}
	
	public void setNo (int no)
	{
		this.no = no;
	}
	
	public string getName ()
	{
		return name;
	}
	
	public void setName (string name)
	{
		this.name = name;
	}
	
	public string getDetail ()
	{
		return detail;
	}
	
	public void setDetail (string detail)
	{
		this.detail = detail;
	}
	
	public float getPrice ()
	{
		return price;
	}
	
	public void setPrice (float price)
	{
		this.price = price;
	}
	
	public int getIsFirst ()
	{
		return isFirst;
	}
	
	public void setIsFirst (int isFirst)
	{
		this.isFirst = isFirst;
	}



	
}
