/// <summary>
/// Request to buy one good of the mysterious shop (SERVER_BUYMYSTERY_REQ): its item number.
/// </summary>
public class BuyMysteryReq : MessageBody
{
	/**  物品编号  */
	private int no;

	public BuyMysteryReq ()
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
