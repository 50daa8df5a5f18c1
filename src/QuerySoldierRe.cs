/// <summary>
/// One troop type of the player and its level, the element of ClientData.SoldierReList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QuerySoldierRe : MessageBody
{
	/**  兵种编号  */
	private int no;
	/**  兵种等级  */
	private int level;

	/// <summary>
	/// Troop number and level; the fight code looks levels up by getNo.
	/// </summary>
	public QuerySoldierRe ()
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
				ps.add ("level", 0);
	}


	
	public int getNo ()
	{
		return no;
	}
	
	public void setNo (int no)
	{
		this.no = no;
	}
	
	public int getLevel ()
	{
		return level;
	}
	
	public void setLevel (int level)
	{
		this.level = level;
	}



	
}
