/// <summary>
/// 推送角色升级
/// @version 
/// 类创建于：2013-3-29 10:3:27
/// </summary>
public class PushRoleLevelUpResp : MessageBody
{
	/**  结果  */
	private int result;
	
	/** 升级前的级别*/
	private int roleLevelBefore;
	
	/** 升级后的级别 */
	private int roleLevelCurrent;
	
	/** 军队升级前的等级 */
	private int forceBeforeLevelUp;
	
	/** 军队升级后的等级 */
	private int forceAfterLevelUp;
	
	/** 军队升级前的最大等级 */
	private int forceMaxBeforeLevelUp;
	
	/** 军队升级后的最大等级 */
	private int forceMaxAfterLevelUp;
	
	/**  英雄最大升级前等级 */
	private int heroMaxLevelBeforeLevelUp;
	/** 英雄最大升级后等级 */
	private int heroMaxLevelAfterLevelUp;

	/// <summary>
	/// Nine int fields, all 0 until set: a result, then four before/after pairs for role level,
	/// force level, force maximum and hero maximum.
	/// </summary>
	public PushRoleLevelUpResp ()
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
				// Each pair is registered with the before-value first and the after-value second,
				// so swapping two lines swaps the values' places in the sequence.
				ps.add ("roleLevelBefore", 0);
				ps.add ("roleLevelCurrent", 0);
				// The force level pair comes ahead of the force maximum pair, and the hero maximum
				// pair comes last.
				ps.add ("forceBeforeLevelUp", 0);
				ps.add ("forceAfterLevelUp", 0);
				ps.add ("forceMaxBeforeLevelUp", 0);
				ps.add ("forceMaxAfterLevelUp", 0);
				ps.add ("heroMaxLevelBeforeLevelUp", 0);
				// heroMaxLevelAfterLevelUp is the ninth and last entry, matching the ninth field
				// declared.
				ps.add ("heroMaxLevelAfterLevelUp", 0);
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getRoleLevelBefore ()
	{
		return roleLevelBefore;
	}
	
	/// <summary>
	/// No ordering check: roleLevelBefore may be set above roleLevelCurrent, and both are kept as
	/// given.
	/// </summary>
	public void setRoleLevelBefore (int roleLevelBefore)
	{
		this.roleLevelBefore = roleLevelBefore;
	}
	
	public int getRoleLevelCurrent ()
	{
		return roleLevelCurrent;
	}
	
	public void setRoleLevelCurrent (int roleLevelCurrent)
	{
		this.roleLevelCurrent = roleLevelCurrent;
	}
	
	public int getForceBeforeLevelUp ()
	{
		return forceBeforeLevelUp;
	}
	
	public void setForceBeforeLevelUp (int forceBeforeLevelUp)
	{
		this.forceBeforeLevelUp = forceBeforeLevelUp;
	}
	
	public int getForceAfterLevelUp ()
	{
		return forceAfterLevelUp;
	}
	
	public void setForceAfterLevelUp (int forceAfterLevelUp)
	{
		this.forceAfterLevelUp = forceAfterLevelUp;
	}
	
	public int getForceMaxBeforeLevelUp ()
	{
		return forceMaxBeforeLevelUp;
	}
	
	public void setForceMaxBeforeLevelUp (int forceMaxBeforeLevelUp)
	{
		this.forceMaxBeforeLevelUp = forceMaxBeforeLevelUp;
	}
	
	public int getForceMaxAfterLevelUp ()
	{
		return forceMaxAfterLevelUp;
	}
	
	public void setForceMaxAfterLevelUp (int forceMaxAfterLevelUp)
	{
		this.forceMaxAfterLevelUp = forceMaxAfterLevelUp;
	}
	
	public int getHeroMaxLevelBeforeLevelUp ()
	{
		return heroMaxLevelBeforeLevelUp;
	}
	
	public void setHeroMaxLevelBeforeLevelUp (int heroMaxLevelBeforeLevelUp)
	{
		this.heroMaxLevelBeforeLevelUp = heroMaxLevelBeforeLevelUp;
	}
	
	public int getHeroMaxLevelAfterLevelUp ()
	{
		return heroMaxLevelAfterLevelUp;
	}
	
	/// <summary>
	/// Setters here only assign, so all nine values must be set one by one before the object holds
	/// a full message.
	/// </summary>
	public void setHeroMaxLevelAfterLevelUp (int heroMaxLevelAfterLevelUp)
	{
		this.heroMaxLevelAfterLevelUp = heroMaxLevelAfterLevelUp;
	}



	
}
