/*
 * Holds the server's answer to a draw: a result code, then a count and a list of reward entries
 * that addObjectArray reads under the name ActivityCommonItemInfoRe.
 */
using System.Collections.Generic;

/// <summary>
/// Reply to LotteryReq: the outcome, then the rewards drawn.
/// </summary>
public class LotteryResp : MessageBody
{
	/**  结果  */
	private int result;
	private int lotteryListSize;
	private List<object> lotteryList;

	public LotteryResp ()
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
				// addObjectArray names lotteryListSize as its count field, and that field is added
				// just before the list.
				ps.add ("lotteryListSize", 0);
				ps.addObjectArray ("lotteryList", "ActivityCommonItemInfoRe", "lotteryListSize");
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getLotteryListSize ()
	{
		return lotteryListSize;
	}
	
	public void setLotteryListSize (int lotteryListSize)
	{
		this.lotteryListSize = lotteryListSize;
	}
	
	/// <summary>
	/// The entries are untyped objects; a reader casts each one, as MailDataService does with
	/// MailInfo.
	/// </summary>
	public List<object> getLotteryList ()
	{
		return lotteryList;
	}
	
	public void setLotteryList (List<object> list)
	{
		this.lotteryList = list;
	}
}
