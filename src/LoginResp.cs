/// <summary>
/// 登录返回: the outcome of a login (SERVER_LOGIN_RESP) and, on success, the role that the account
/// plays. A first login (SERVER_LOGINFIRST_RESP) carries the same body with the new role.
/// @version Sender:Server Receiver:Client
/// </summary>
public class LoginResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  角色id  */
	private int roleId;
	/**  角色唯一标识  */
	private string roleUID;
	/**  角色名  */
	private string roleName;
	/**  头像  */
	private string iconName;
	/**  等级  */
	private int level;
	/**  当前经验  */
	private int currentExp;
	/**  升级经验  */
	private int maxExp;
	/**  英雄等级上限  */
	private int curHeroLevelLimit;
	/**  钻石  */
	private int gold;
	/**  金币  */
	private long coin;
	/**  队长英雄id  */
	private long captainId;
	/**  黄金贵族剩余天数  */
	private int goldVipLeftDays;
	/**  白银贵族剩余天数  */
	private int silverVipLeftDays;
	/**  首充标记 0未充值 1可领取 2已领取  */
	private byte firstChargeFlag;
	/**  无尽币  */
	private int infinitBattleCoin;
	/**  无尽剩余次数  */
	private int infiniteBattleLeftTimes;
	/**  无尽下次花费钻石  */
	private int infiniteBattleCostGolds;

	/// <summary>
	/// The same body comes under SERVER_LOGIN_RESP and under SERVER_LOGINFIRST_RESP;
	/// LoginGameState.OnLoginResp tells a first login by the message id, not by any field here.
	/// </summary>
	public LoginResp ()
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
				// LoginGameState.OnLoginResp reads result first: on 1 it copies every other field
				// into a new RoleData, and on any other value it shows result as an error and
				// reads no role field.
				ps.add ("result", 0);
				ps.add ("roleId", 0);
				// roleUID is a string kept apart from the int roleId; each goes to its own
				// RoleData field, m_RoleUID and mRoleId.
				ps.addString ("roleUID", "flashCode", 0);
				ps.addString ("roleName", "flashCode", 0);
				ps.addString ("iconName", "flashCode", 0);
				ps.add ("level", 0);
				ps.add ("currentExp", 0);
				ps.add ("maxExp", 0);
				ps.add ("curHeroLevelLimit", 0);
				ps.add ("gold", 0);
				// coin and captainId are the only long fields in this body; all others are int,
				// byte or string, and each getter and setter below keeps its field's type.
				ps.add ("coin", 0);
				ps.add ("captainId", 0);
				ps.add ("goldVipLeftDays", 0);
				ps.add ("silverVipLeftDays", 0);
				// The one byte field; OnLoginResp hands it straight to RoleData.m_FirstChargeFlag.
				ps.add ("firstChargeFlag", 0);
				ps.add ("infinitBattleCoin", 0);
				ps.add ("infiniteBattleLeftTimes", 0);
				ps.add ("infiniteBattleCostGolds", 0);
	}

	/// <summary>
	/// Whatever this returns, OnLoginResp first hides the connecting prompt and only then branches
	/// on the value.
	/// </summary>
	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public int getRoleId ()
	{
		return roleId;
	}

	public void setRoleId (int roleId)
	{
		this.roleId = roleId;
	}

	public string getRoleUID ()
	{
		return roleUID;
	}

	public void setRoleUID (string roleUID)
	{
		this.roleUID = roleUID;
	}

	public string getRoleName ()
	{
		return roleName;
	}

	public void setRoleName (string roleName)
	{
		this.roleName = roleName;
	}

	public string getIconName ()
	{
		return iconName;
	}

	public void setIconName (string iconName)
	{
		this.iconName = iconName;
	}

	/// <summary>
	/// level, currentExp and maxExp travel as three separate ints; nothing here derives one from
	/// another or checks currentExp against maxExp.
	/// </summary>
	public int getLevel ()
	{
		return level;
	}

	public void setLevel (int level)
	{
		this.level = level;
	}

	public int getCurrentExp ()
	{
		return currentExp;
	}

	public void setCurrentExp (int currentExp)
	{
		this.currentExp = currentExp;
	}

	public int getMaxExp ()
	{
		return maxExp;
	}

	public void setMaxExp (int maxExp)
	{
		this.maxExp = maxExp;
	}

	public int getCurHeroLevelLimit ()
	{
		return curHeroLevelLimit;
	}

	public void setCurHeroLevelLimit (int curHeroLevelLimit)
	{
		this.curHeroLevelLimit = curHeroLevelLimit;
	}

	public int getGold ()
	{
		return gold;
	}

	public void setGold (int gold)
	{
		this.gold = gold;
	}

	public long getCoin ()
	{
		return coin;
	}

	public void setCoin (long coin)
	{
		this.coin = coin;
	}

	public long getCaptainId ()
	{
		return captainId;
	}

	public void setCaptainId (long captainId)
	{
		this.captainId = captainId;
	}

	/// <summary>
	/// Both VIP day counts are copied as sent into RoleData.goldVipLeftDays and silverVipLeftDays;
	/// nothing here counts them down.
	/// </summary>
	public int getGoldVipLeftDays ()
	{
		return goldVipLeftDays;
	}

	public void setGoldVipLeftDays (int goldVipLeftDays)
	{
		this.goldVipLeftDays = goldVipLeftDays;
	}

	public int getSilverVipLeftDays ()
	{
		return silverVipLeftDays;
	}

	public void setSilverVipLeftDays (int silverVipLeftDays)
	{
		this.silverVipLeftDays = silverVipLeftDays;
	}

	public byte getFirstChargeFlag ()
	{
		return firstChargeFlag;
	}

	public void setFirstChargeFlag (byte firstChargeFlag)
	{
		this.firstChargeFlag = firstChargeFlag;
	}

	public int getInfinitBattleCoin ()
	{
		return infinitBattleCoin;
	}

	public void setInfinitBattleCoin (int infinitBattleCoin)
	{
		this.infinitBattleCoin = infinitBattleCoin;
	}

	public int getInfiniteBattleLeftTimes ()
	{
		return infiniteBattleLeftTimes;
	}

	public void setInfiniteBattleLeftTimes (int infiniteBattleLeftTimes)
	{
		this.infiniteBattleLeftTimes = infiniteBattleLeftTimes;
	}

	/// <summary>
	/// These last three, like every role field, are written to RoleData on an automatic re-login as
	/// well, which is how that re-login refreshes them without a scene change.
	/// </summary>
	public int getInfiniteBattleCostGolds ()
	{
		return infiniteBattleCostGolds;
	}

	public void setInfiniteBattleCostGolds (int infiniteBattleCostGolds)
	{
		this.infiniteBattleCostGolds = infiniteBattleCostGolds;
	}
}
