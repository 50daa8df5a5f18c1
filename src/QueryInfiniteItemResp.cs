using System.Collections.Generic;

/// <summary>
/// The endless-battle shop list and the current mystery blessing.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryInfiniteItemResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  神秘祝福编号 0为无  */
	private int mysteryNo;
	/**  商品数量  */
	private int infiniteItemListCount;
	/**  商品列表  */
	private List<object> infiniteItemList;

	/// <summary>
	/// Reply to the RMB list query (0xA554), kept by InfiniteBattleDataService.mRMBListResp.
	/// </summary>
	public QueryInfiniteItemResp ()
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
				ps.add ("mysteryNo", 0);
				ps.add ("infiniteItemListCount", 0);
				ps.addObjectArray ("infiniteItemList", "InfiniteItemInfoRe", "infiniteItemListCount");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getMysteryNo ()
	{
		return mysteryNo;
	}
	
	public void setMysteryNo (int mysteryNo)
	{
		this.mysteryNo = mysteryNo;
	}
	
	public int getInfiniteItemListCount ()
	{
		return infiniteItemListCount;
	}
	
	public void setInfiniteItemListCount (int infiniteItemListCount)
	{
		this.infiniteItemListCount = infiniteItemListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are InfiniteItemInfoRe.
	/// </summary>
	public List<object> getInfiniteItemList ()
	{
		return infiniteItemList;
	}
	
	public void setInfiniteItemList (List<object> list)
	{
		this.infiniteItemList = list;
	}



	
}
