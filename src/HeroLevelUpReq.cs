/// <summary>
/// Raise a hero one level for coins (41239, SERVER_HEROLEVELUP_REQ); sent by HLU_ControlCenter.
/// @version Sender:Client Receiver:Server
/// </summary>
public class HeroLevelUpReq : MessageBody
{
	/**  英雄id  */
	private long heroId;

	public HeroLevelUpReq ()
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
