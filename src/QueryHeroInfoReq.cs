/// <summary>
/// Ask for the role's heroes (41217, SERVER_QUERYHEROINFO_REQ); sent by HeroInfoState.
/// @version Sender:Client Receiver:Server
/// </summary>
public class QueryHeroInfoReq : MessageBody
{
	/**  英雄id，0为全部  */
	private long heroId;

	public QueryHeroInfoReq ()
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
		ps.add ("heroId", 0);
	}

	public long getHeroId ()
	{
		return heroId;
	}

	public void setHeroId (long heroId)
	{
		this.heroId = heroId;
	}
}
