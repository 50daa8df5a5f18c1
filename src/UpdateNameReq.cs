/// <summary>
/// Change the role's name (40999, SERVER_CHANGENAME_REQ); the reply is UpdateNameResp.
/// @version Sender:Client Receiver:Server
/// </summary>
public class UpdateNameReq : MessageBody
{
	/**  角色名  */
	private string roleName;

	public UpdateNameReq ()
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
		ps.addString ("roleName", "flashCode", 0);
	}

	public string getRoleName ()
	{
		return roleName;
	}

	public void setRoleName (string roleName)
	{
		this.roleName = roleName;
	}
}
