/// <summary>
/// Change the role's picture to a hero's (41029, SERVER_CHANGEPIC_REQ); the reply is ChangePicResp.
/// @version Sender:Client Receiver:Server
/// </summary>
public class ChangePicReq : MessageBody
{
	/**  英雄编号  */
	private int heroNo;

	public ChangePicReq ()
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
		ps.add ("heroNo", 0);
	}

	public int getHeroNo ()
	{
		return heroNo;
	}

	public void setHeroNo (int heroNo)
	{
		this.heroNo = heroNo;
	}
}
