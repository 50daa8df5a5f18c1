/// <summary>
/// Login request of the legacy SocketMgr path.
/// </summary>
public class LoginReq : MessageBody
{
	/**  账号  */
	private string account;
	/**  密码  */
	private string password;
	/**  渠道码  */
	private string code;
	/**  标志  */
	private int flag;

	public LoginReq ()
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
				// LoginGameState.Send sets all four of these, with flag 1, before NetUtils.Send
				// sends the body as SERVER_LOGIN_REQ, so none goes out unset from that path.
				ps.addString ("account", "flashCode", 0);
				ps.addString ("password", "flashCode", 0);
				ps.addString ("code", "flashCode", 0);
				ps.add ("flag", 0);
	}

	
	public string getAccount ()
	{
		return account;
	}
	
	/// <summary>
	/// Both the typed login and the automatic re-login pass the account in here; LoginGameState
	/// keeps it as the last login only once the server answers result 1.
	/// </summary>
	public void setAccount (string account)
	{
		this.account = account;
	}
	
	public string getPassword ()
	{
		return password;
	}
	
	public void setPassword (string password)
	{
		this.password = password;
	}
	
	public string getCode ()
	{
		return code;
	}
	
	public void setCode (string code)
	{
		this.code = code;
	}
	
	public int getFlag ()
	{
		return flag;
	}
	
	public void setFlag (int flag)
	{
		this.flag = flag;
	}
}
