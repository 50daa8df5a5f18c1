/// <summary>
/// Revive in a fight: 1 with coins, 2 with a revive card (45075).
/// @version Sender:Client Receiver:Server
/// </summary>
public class RoleReviveReq : MessageBody
{
	/**  复活方式 1金币 2复活卡  */
	private int no;

	/// <summary>
	/// Request EventTypes.ROLE_REVIVE (0xB013, 45075) from RebornWindowController.
	/// </summary>
	public RoleReviveReq ()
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
	}


	
	public int getNo ()
	{
		return no;
	}
	
	public void setNo (int no)
	{
		this.no = no;
	}



	
}
