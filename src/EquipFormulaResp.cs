/// <summary>
/// Reply 42374 to EquipFormulaReq: the outcome and the hero's new equipment string ("x,have,mix"
/// form of QueryHeroInfoRe.equips).
/// @version Sender:Server Receiver:Client
/// </summary>
public class EquipFormulaResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  英雄id  */
	private long heroId;
	/**  装备  */
	private string equips;

	public EquipFormulaResp ()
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
		ps.add ("result", 0);
		ps.add ("heroId", 0);
		ps.addString ("equips", "flashCode", 0);
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public long getHeroId ()
	{
		return heroId;
	}

	public void setHeroId (long heroId)
	{
		this.heroId = heroId;
	}

	public string getEquips ()
	{
		return equips;
	}

	public void setEquips (string equips)
	{
		this.equips = equips;
	}
}
