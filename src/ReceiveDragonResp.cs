using System.Collections.Generic;

/// <summary>
/// Reply to collecting a dragon-trial drop (42500): outcome and the items dropped.
/// @version Sender:Server Receiver:Client
/// </summary>
public class ReceiveDragonResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  掉落数量  */
	private int dropItemListCount;
	/**  掉落列表  */
	private List<object> dropItemReList;

	/// <summary>
	/// Reply 42500 to 42499, read by DragonFightUI. The drop list is shaped as in SendFightEndResp.
	/// </summary>
	public ReceiveDragonResp ()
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
				ps.add ("dropItemListCount", 0);
				ps.addObjectArray ("dropItemReList", "DropItemInfoRe", "dropItemListCount");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getDropItemListCount ()
	{
		return dropItemListCount;
	}
	
	public void setDropItemListCount (int dropItemListCount)
	{
		this.dropItemListCount = dropItemListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are DropItemInfoRe.
	/// </summary>
	public List<object> getDropItemReList ()
	{
		return dropItemReList;
	}
	
	public void setDropItemReList (List<object> list)
	{
		this.dropItemReList = list;
	}



	
}
