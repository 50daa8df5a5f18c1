/// <summary>
/// Marks a tutorial step done (41009, SERVER_SETUSERGUIDE_REQ); the reply is the guide record,
/// QueryGuideInfoResp (41010).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SetGuideInfoReq : MessageBody
{
	/**  完成的步骤  */
	private int step;

	public SetGuideInfoReq ()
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
		ps.add ("step", 0);
	}

	public int getStep ()
	{
		return step;
	}

	public void setStep (int step)
	{
		this.step = step;
	}
}
