/// <summary>
/// Reply 41240 to HeroLevelUpReq: the outcome, the hero with its new level and values, and the
/// coins the role has left.
/// @version Sender:Server Receiver:Client
/// </summary>
public class HeroLevelUpResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  英雄id  */
	private long heroId;
	/**  英雄等级  */
	private int heroLevel;
	/**  攻击  */
	private int power;
	/**  生命  */
	private int strength;
	/**  统御  */
	private int guild;
	/**  剩余金币  */
	private long coin;

	public HeroLevelUpResp ()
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
		ps.add ("heroLevel", 0);
		ps.add ("power", 0);
		ps.add ("strength", 0);
		ps.add ("guild", 0);
		ps.add ("coin", 0);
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

	public int getHeroLevel ()
	{
		return heroLevel;
	}

	public void setHeroLevel (int heroLevel)
	{
		this.heroLevel = heroLevel;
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

	public long getCoin ()
	{
		return coin;
	}

	public void setCoin (long coin)
	{
		this.coin = coin;
	}
}
