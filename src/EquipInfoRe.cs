/// <summary>
/// One piece of equipment the player holds.
/// </summary>
public class EquipInfoRe : MessageBody
{
	/**  装备编号  */
	private int equipNo;
	/**  数量  */
	private int count;
	/**  冷却时间  */
	private int coldDownTime;
	/**  装备类别（1 力量 2 敏捷 3 智力）  */
	private int equipClass;
	/**  套装编号（0 未装备）  */
	private int suitNo;

	public EquipInfoRe ()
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
				ps.add ("equipNo", 0);
				ps.add ("count", 0);
				ps.add ("coldDownTime", 0);
				ps.add ("equipClass", 0);
				ps.add ("suitNo", 0);
	}

	
	public int getEquipNo ()
	{
		return equipNo;
	}
	
	public void setEquipNo (int equipNo)
	{
		this.equipNo = equipNo;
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
	
	public int getEquipClass ()
	{
		return equipClass;
	}
	
	public void setEquipClass (int equipClass)
	{
		this.equipClass = equipClass;
	}
	
	public int getSuitNo ()
	{
		return suitNo;
	}
	
	public void setSuitNo (int suitNo)
	{
		this.suitNo = suitNo;
	}
}
