using System.Collections.Generic;

/// <summary>
/// One lottery (box) and its draw buttons.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryLotteryInfoRe : MessageBody
{
	/**  抽奖编号  */
	private int lotteryNo;
	/**  按钮数量  */
	private int buttonListSize;
	/**  按钮列表  */
	private List<object> buttonList;

	/// <summary>
	/// Element of QueryLotteryInfoResp.lotteryInfoList.
	/// </summary>
	public QueryLotteryInfoRe ()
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
				ps.add ("lotteryNo", 0);
				ps.add ("buttonListSize", 0);
				ps.addObjectArray ("buttonList", "QueryLotteryButtonInfoRe", "buttonListSize");
	}


	
	public int getLotteryNo ()
	{
		return lotteryNo;
	}
	
	public void setLotteryNo (int lotteryNo)
	{
		this.lotteryNo = lotteryNo;
	}
	
	public int getButtonListSize ()
	{
		return buttonListSize;
	}
	
	public void setButtonListSize (int buttonListSize)
	{
		this.buttonListSize = buttonListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are QueryLotteryButtonInfoRe.
	/// </summary>
	public List<object> getButtonList ()
	{
		return buttonList;
	}
	
	public void setButtonList (List<object> list)
	{
		this.buttonList = list;
	}



	
}
