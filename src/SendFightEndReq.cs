/// <summary>
/// The end of a fight: outcome, counters, killed monsters and heroes' hp/mp (45059).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SendFightEndReq : MessageBody
{
	/**  战斗结果 1胜 0负  */
	private byte fightResult;
	/**  消除士兵数  */
	private int disappearSoldierNum;
	/**  释放技能次数  */
	private short releaseSkillNum;
	/**  五连消次数  */
	private int fiveLinkNum;
	/**  四连消次数  */
	private int fourLinkNum;
	/**  最大连消  */
	private int maxCombo;
	/**  击杀怪物数  */
	private int killMonsterNum;
	/**  被击杀怪物  */
	private string bekillMonsterList;
	/**  英雄 heroId_hp_mp,  */
	private string fightHeroInfo;

	/// <summary>
	/// Request 45059 (also EventTypes.SEND_LEVEL_END) in the order FightWinOrLoseGroup sets the
	/// fields. bekillMonsterList and fightHeroInfo are comma-separated text.
	/// </summary>
	public SendFightEndReq ()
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
				ps.add ("fightResult", 0);
				ps.add ("disappearSoldierNum", 0);
				ps.add ("releaseSkillNum", 0);
				ps.add ("fiveLinkNum", 0);
				ps.add ("fourLinkNum", 0);
				ps.add ("maxCombo", 0);
				ps.add ("killMonsterNum", 0);
				ps.addString ("bekillMonsterList", "flashCode", 0);
				ps.addString ("fightHeroInfo", "flashCode", 0);
	}


	
	public byte getFightResult ()
	{
		return fightResult;
	}
	
	public void setFightResult (byte fightResult)
	{
		this.fightResult = fightResult;
	}
	
	public int getDisappearSoldierNum ()
	{
		return disappearSoldierNum;
	}
	
	public void setDisappearSoldierNum (int disappearSoldierNum)
	{
		this.disappearSoldierNum = disappearSoldierNum;
	}
	
	public short getReleaseSkillNum ()
	{
		return releaseSkillNum;
	}
	
	public void setReleaseSkillNum (short releaseSkillNum)
	{
		this.releaseSkillNum = releaseSkillNum;
	}
	
	public int getFiveLinkNum ()
	{
		return fiveLinkNum;
	}
	
	public void setFiveLinkNum (int fiveLinkNum)
	{
		this.fiveLinkNum = fiveLinkNum;
	}
	
	public int getFourLinkNum ()
	{
		return fourLinkNum;
	}
	
	public void setFourLinkNum (int fourLinkNum)
	{
		this.fourLinkNum = fourLinkNum;
	}
	
	public int getMaxCombo ()
	{
		return maxCombo;
	}
	
	public void setMaxCombo (int maxCombo)
	{
		this.maxCombo = maxCombo;
	}
	
	public int getKillMonsterNum ()
	{
		return killMonsterNum;
	}
	
	public void setKillMonsterNum (int killMonsterNum)
	{
		this.killMonsterNum = killMonsterNum;
	}
	
	public string getBekillMonsterList ()
	{
		return bekillMonsterList;
	}
	
	public void setBekillMonsterList (string bekillMonsterList)
	{
		this.bekillMonsterList = bekillMonsterList;
	}
	
	public string getFightHeroInfo ()
	{
		return fightHeroInfo;
	}
	
	public void setFightHeroInfo (string fightHeroInfo)
	{
		this.fightHeroInfo = fightHeroInfo;
	}



	
}
