/// <summary>
/// Ask for the arena ranks: 1 the own stage, 2 the top list (45141).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SpanGymRankReq : MessageBody
{
	/**  排行类型 1自己 2前列  */
	private byte rankType;
	/**  角色uid  */
	private string uid;

	/// <summary>
	/// Request 45141 from AreanViewController.
	/// </summary>
	public SpanGymRankReq ()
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
				ps.add ("rankType", 0);
				ps.addString ("uid", "flashCode", 0);
	}


	
	public byte getRankType ()
	{
		return rankType;
	}
	
	public void setRankType (byte rankType)
	{
		this.rankType = rankType;
	}
	
	public string getUid ()
	{
		return uid;
	}
	
	public void setUid (string uid)
	{
		this.uid = uid;
	}



	
}
