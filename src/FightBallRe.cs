/// <summary>
/// One ball of the fight board: its soldier type.
/// </summary>
public class FightBallRe : MessageBody
{
	/**  士兵类型  */
	private int soldierType;

	public FightBallRe ()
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
				ps.add ("soldierType", 0);
	}

	
	public int getSoldierType ()
	{
		return soldierType;
	}
	
	public void setSoldierType (int soldierType)
	{
		this.soldierType = soldierType;
	}
}
