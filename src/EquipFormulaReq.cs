/// <summary>
/// Make the equipment of a hero's slot marked "mix" by its EquipMixFormula (42373, SERVER_EQUIPFORMULA_REQ); sent by UIEquipments.
/// @version Sender:Client Receiver:Server
/// </summary>
public class EquipFormulaReq : MessageBody
{
	/**  英雄id  */
	private long heroId;
	/**  装备编号  */
	private int equipNo;

	public EquipFormulaReq ()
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
		ps.add ("heroId", 0);
		ps.add ("equipNo", 0);
	}

	public long getHeroId ()
	{
		return heroId;
	}

	public void setHeroId (long heroId)
	{
		this.heroId = heroId;
	}

	public int getEquipNo ()
	{
		return equipNo;
	}

	public void setEquipNo (int equipNo)
	{
		this.equipNo = equipNo;
	}
}
