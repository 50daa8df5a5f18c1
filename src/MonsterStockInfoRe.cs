/// <summary>
/// One monster the player holds in stock.
/// </summary>
public class MonsterStockInfoRe : MessageBody
{
	/**  怪物编号  */
	private int monsterNo;
	/**  数量  */
	private int count;
	/**  冷却时间  */
	private int coldDownTime;

	public MonsterStockInfoRe ()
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
				ps.add ("monsterNo", 0);
				ps.add ("count", 0);
				ps.add ("coldDownTime", 0);
	}

	
	public int getMonsterNo ()
	{
		return monsterNo;
	}
	
	public void setMonsterNo (int monsterNo)
	{
		this.monsterNo = monsterNo;
	}
	
	public int getCount ()
	{
		return count;
	}
	
	public void setCount (int count)
	{
		this.count = count;
	}
	
	public int getColdDownTime ()
	{
		return coldDownTime;
	}
	
	public void setColdDownTime (int coldDownTime)
	{
		this.coldDownTime = coldDownTime;
	}
}
