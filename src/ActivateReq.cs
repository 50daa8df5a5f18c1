/// <summary>
/// Request to redeem an activation code (prop card): the code as typed.
/// </summary>
public class ActivateReq : MessageBody
{
	/**  激活码  */
	private string propCardNo;

	public ActivateReq ()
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
				ps.addString ("propCardNo", "flashCode", 0);
	}

	
	public string getPropCardNo ()
	{
		return propCardNo;
	}
	
	public void setPropCardNo (string propCardNo)
	{
		this.propCardNo = propCardNo;
	}
}
