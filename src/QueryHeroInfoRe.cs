/// <summary>
/// One hero of the player: the element of the hero lists in ClientData (owned, state, out-to-fight).
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryHeroInfoRe : MessageBody
{
	/**  英雄id  */
	private long heroId;
	/**  英雄编号  */
	private int heroNo;
	/**  英雄等级  */
	private int heroLevel;
	/**  兵种编号  */
	private int soldierNo;
	/**  兵种经验  */
	private long soldierExp;
	/**  是否上阵  */
	private int onArray;
	/**  攻击  */
	private int power;
	/**  生命  */
	private int strength;
	/**  统帅  */
	private int guild;
	/**  状态 3未解锁 4不可点  */
	private byte status;
	/**  系列编号  */
	private int seriesNo;
	/**  装备 逗号分隔  */
	private string equips;
	/**  当前血量  */
	private int hp;
	/**  当前魔法  */
	private int mp;

	/// <summary>
	/// True for the NPC helper that NewShowCarbonInfo builds; never read from or written to the wire.
	/// </summary>
	public bool IsNpcHelp { get; set; }

	/// <summary>
	/// Fields in the order NewShowCarbonInfo fills a fake NPC helper; soldierExp, read by
	/// UIC_37_TroopLevelUp, follows soldierNo. IsNpcHelp is client-only and not on the wire.
	/// </summary>
	public QueryHeroInfoRe ()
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
				ps.add ("heroNo", 0);
				ps.add ("heroLevel", 0);
				ps.add ("soldierNo", 0);
				ps.add ("soldierExp", 0);
				ps.add ("onArray", 0);
				ps.add ("power", 0);
				ps.add ("strength", 0);
				ps.add ("guild", 0);
				ps.add ("status", 0);
				ps.add ("seriesNo", 0);
				ps.addString ("equips", "flashCode", 0);
				ps.add ("hp", 0);
				ps.add ("mp", 0);
	}


	
	public long getHeroId ()
	{
		return heroId;
	}
	
	public void setHeroId (long heroId)
	{
		this.heroId = heroId;
	}
	
	public int getHeroNo ()
	{
		return heroNo;
	}
	
	public void setHeroNo (int heroNo)
	{
		this.heroNo = heroNo;
	}
	
	public int getHeroLevel ()
	{
		return heroLevel;
	}
	
	public void setHeroLevel (int heroLevel)
	{
		this.heroLevel = heroLevel;
	}
	
	public int getSoldierNo ()
	{
		return soldierNo;
	}
	
	public void setSoldierNo (int soldierNo)
	{
		this.soldierNo = soldierNo;
	}
	
	public long getSoldierExp ()
	{
		return soldierExp;
	}
	
	public void setSoldierExp (long soldierExp)
	{
		this.soldierExp = soldierExp;
	}
	
	public int getOnArray ()
	{
		return onArray;
	}
	
	public void setOnArray (int onArray)
	{
		this.onArray = onArray;
	}
	
	public int getPower ()
	{
		return power;
	}
	
	public void setPower (int power)
	{
		this.power = power;
	}
	
	public int getStrength ()
	{
		return strength;
	}
	
	public void setStrength (int strength)
	{
		this.strength = strength;
	}
	
	public int getGuild ()
	{
		return guild;
	}
	
	public void setGuild (int guild)
	{
		this.guild = guild;
	}
	
	public byte getStatus ()
	{
		return status;
	}
	
	public void setStatus (byte status)
	{
		this.status = status;
	}
	
	public int getSeriesNo ()
	{
		return seriesNo;
	}
	
	public void setSeriesNo (int seriesNo)
	{
		this.seriesNo = seriesNo;
	}
	
	public string getEquips ()
	{
		return equips;
	}
	
	public void setEquips (string equips)
	{
		this.equips = equips;
	}
	
	public int getHp ()
	{
		return hp;
	}
	
	public void setHp (int hp)
	{
		this.hp = hp;
	}
	
	public int getMp ()
	{
		return mp;
	}
	
	public void setMp (int mp)
	{
		this.mp = mp;
	}



	
}
