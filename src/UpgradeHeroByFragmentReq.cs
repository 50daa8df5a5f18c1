/// <summary>
/// Create or promote a hero with memory fragments (41243).
/// @version Sender:Client Receiver:Server
/// </summary>
public class UpgradeHeroByFragmentReq : MessageBody
{
	/**  消耗金币  */
	private int costCoinNum;
	/**  生成英雄编号  */
	private int createHeroNo;
	/**  碎片编号  */
	private int fragmentNo;
	/**  碎片数量  */
	private int fragmentNum;

	/// <summary>
	/// Request 41243, sent from UIC_6_HeroInfo and UIC_35_GetHero in this field order.
	/// </summary>
	public UpgradeHeroByFragmentReq ()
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
				ps.add ("costCoinNum", 0);
				ps.add ("createHeroNo", 0);
				ps.add ("fragmentNo", 0);
				ps.add ("fragmentNum", 0);
	}


	
	public int getCostCoinNum ()
	{
		return costCoinNum;
	}
	
	public void setCostCoinNum (int costCoinNum)
	{
		this.costCoinNum = costCoinNum;
	}
	
	public int getCreateHeroNo ()
	{
		return createHeroNo;
	}
	
	public void setCreateHeroNo (int createHeroNo)
	{
		this.createHeroNo = createHeroNo;
	}
	
	public int getFragmentNo ()
	{
		return fragmentNo;
	}
	
	public void setFragmentNo (int fragmentNo)
	{
		this.fragmentNo = fragmentNo;
	}
	
	public int getFragmentNum ()
	{
		return fragmentNum;
	}
	
	public void setFragmentNum (int fragmentNum)
	{
		this.fragmentNum = fragmentNum;
	}



	
}
