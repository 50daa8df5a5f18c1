/// <summary>
/// Arena match: flag 1 starts matching with the hero ids, 3 asks for the attempts left (45137).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SpanMatchReq : MessageBody
{
	/**  英雄id列表  */
	private string heroIds;
	/**  匹配标志 1匹配 3查询次数  */
	private int matchFlag;

	/// <summary>
	/// Request 45137 from AreanViewController and HeroFormation; heroIds is "id,id,".
	/// </summary>
	public SpanMatchReq ()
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
				ps.addString ("heroIds", "flashCode", 0);
				ps.add ("matchFlag", 0);
	}


	
	public string getHeroIds ()
	{
		return heroIds;
	}
	
	public void setHeroIds (string heroIds)
	{
		this.heroIds = heroIds;
	}
	
	public int getMatchFlag ()
	{
		return matchFlag;
	}
	
	public void setMatchFlag (int matchFlag)
	{
		this.matchFlag = matchFlag;
	}



	
}
