/// <summary>
/// Reply to UpgradeHeroByEquipReq (41242): outcome, the hero, its number before and after.
/// @version Sender:Server Receiver:Client
/// </summary>
public class UpgradeHeroByEquipResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  英雄id  */
	private long heroId;
	/**  升级前英雄编号  */
	private int beforeHeroNo;
	/**  升级后英雄编号  */
	private int afterHeroNo;

	/// <summary>
	/// Reply 41242; UIC_6_HeroInfo passes heroId, beforeHeroNo and afterHeroNo to the result panel.
	/// </summary>
	public UpgradeHeroByEquipResp ()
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
				ps.add ("beforeHeroNo", 0);
				ps.add ("afterHeroNo", 0);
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
	
	public int getBeforeHeroNo ()
	{
		return beforeHeroNo;
	}
	
	public void setBeforeHeroNo (int beforeHeroNo)
	{
		this.beforeHeroNo = beforeHeroNo;
	}
	
	public int getAfterHeroNo ()
	{
		return afterHeroNo;
	}
	
	public void setAfterHeroNo (int afterHeroNo)
	{
		this.afterHeroNo = afterHeroNo;
	}



	
}
