using System.Collections.Generic;

/// <summary>
/// Sell props, equipment or fragments (42359).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SaleAnythingReq : MessageBody
{
	/**  出售数量  */
	private int saleItemListCount;
	/**  出售列表  */
	private List<object> saleItemList;

	/// <summary>
	/// Request 42359 from PropSellInfo: the count, then the SaleAnythingRe entries.
	/// </summary>
	public SaleAnythingReq ()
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
				ps.add ("saleItemListCount", 0);
				ps.addObjectArray ("saleItemList", "SaleAnythingRe", "saleItemListCount");
	}


	
	public int getSaleItemListCount ()
	{
		return saleItemListCount;
	}
	
	public void setSaleItemListCount (int saleItemListCount)
	{
		this.saleItemListCount = saleItemListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are SaleAnythingRe.
	/// </summary>
	public List<object> getSaleItemList ()
	{
		return saleItemList;
	}
	
	public void setSaleItemList (List<object> list)
	{
		this.saleItemList = list;
	}



	
}
