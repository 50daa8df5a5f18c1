/// <summary>
/// 
/// @version 获取角色复活响应
/// 类创建于：2013-3-1 11:3:33
/// </summary>
public class QueryReviveResp : MessageBody
{
	/** 结果  */
	private int result;
	/** 需要的金钱  */
	private int reviveCoin;
	/** 需要复活卡的数量 	*/
	private int reviveCardNum;

	/// <summary>
	/// Three ints, result, reviveCoin and reviveCardNum, are registered in that order and are all 0
	/// until set.
	/// </summary>
	public QueryReviveResp ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	*  报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("result", 0);
				ps.add ("reviveCoin", 0);
				ps.add ("reviveCardNum", 0);
	}
	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getReviveCoin ()
	{
		return reviveCoin;
	}
	
	/// <summary>
	/// No check on the amount: a zero or negative coin cost is stored as given.
	/// </summary>
	public void setReviveCoin (int reviveCoin)
	{
		this.reviveCoin = reviveCoin;
	}
	
	public int getReviveCardNum ()
	{
		return reviveCardNum;
	}
	
	/// <summary>
	/// As with the coin setter, any int card count is accepted.
	/// </summary>
	public void setReviveCardNum (int reviveCardNum)
	{
		this.reviveCardNum = reviveCardNum;
	}



}
