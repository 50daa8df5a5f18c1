using System.Collections.Generic;

/// <summary>
/// The logged-in role as the server last reported it: name, level, experience, currencies, VIP days
/// and the other values the screens show. Setting a member to a new value calls the holder
/// (RoleDataService), which tells the screens subscribed to m_UpdateRoleData.
/// </summary>
public class RoleData
{
	/// <summary>Set by RoleDataService while this is its M_RoleData.</summary>
	internal UpdateRoleData mChanged;

	private int roleId;
	private string roleUID = string.Empty;
	private string roleName = string.Empty;
	private string iconName = string.Empty;
	private int level;
	private int currentExp;
	private int maxExp;
	private int curHeroLevelLimit;
	private int gold;
	private long coin;
	private int infinitBattleCoin;
	private int infiniteBattleLeftTimes;
	private int infiniteBattleCostGolds;
	private long captainId;
	private int goldVipDays;
	private int silverVipDays;
	private byte firstChargeFlag;
	private int first288Lottery;

	public int mRoleId { get { return roleId; } set { Set (ref roleId, value); } }
	/// <summary>The role's unique id; formations are saved under it.</summary>
	public string m_RoleUID { get { return roleUID; } set { Set (ref roleUID, value); } }
	/// <summary>Empty until the player has named the role.</summary>
	public string m_RoleName { get { return roleName; } set { Set (ref roleName, value); } }
	/// <summary>The avatar: the number of a hero (HeroResConfig key).</summary>
	public string m_IconName { get { return iconName; } set { Set (ref iconName, value); } }
	public int m_Level { get { return level; } set { Set (ref level, value); } }
	public int m_CurrentExp { get { return currentExp; } set { Set (ref currentExp, value); } }
	public int m_MaxExp { get { return maxExp; } set { Set (ref maxExp, value); } }
	/// <summary>The highest level a hero may reach at the role's level.</summary>
	public int m_CurHeroLevelLimit { get { return curHeroLevelLimit; } set { Set (ref curHeroLevelLimit, value); } }
	/// <summary>Diamonds.</summary>
	public int m_Gold { get { return gold; } set { Set (ref gold, value); } }
	/// <summary>Gold coins.</summary>
	public long m_Coin { get { return coin; } set { Set (ref coin, value); } }
	/// <summary>The endless-battle currency.</summary>
	public int m_InfinitBattleCoin { get { return infinitBattleCoin; } set { Set (ref infinitBattleCoin, value); } }
	public int m_InfiniteBattleLeftTimes { get { return infiniteBattleLeftTimes; } set { Set (ref infiniteBattleLeftTimes, value); } }
	/// <summary>Diamonds one more endless battle costs.</summary>
	public int m_InfiniteBattleCostGolds { get { return infiniteBattleCostGolds; } set { Set (ref infiniteBattleCostGolds, value); } }
	/// <summary>Hero id of the team captain.</summary>
	public long m_CaptainId { get { return captainId; } set { Set (ref captainId, value); } }
	/// <summary>Days left of the gold (silver) VIP card; 0 = none.</summary>
	public int goldVipLeftDays { get { return goldVipDays; } set { Set (ref goldVipDays, value); } }
	public int silverVipLeftDays { get { return silverVipDays; } set { Set (ref silverVipDays, value); } }
	/// <summary>0 no top-up yet, 1 first-charge gift to claim, 2 claimed.</summary>
	public byte m_FirstChargeFlag { get { return firstChargeFlag; } set { Set (ref firstChargeFlag, value); } }
	/// <summary>0 while the role's first diamond draw of the treasure screen is still to come, 1 after.</summary>
	public int m_isFirst288Lottery { get { return first288Lottery; } set { Set (ref first288Lottery, value); } }

	private void Set<T> (ref T field, T value)
	{
		if (EqualityComparer<T>.Default.Equals (field, value)) {
			return;
		}
		field = value;
		if (mChanged != null) {
			mChanged ();
		}
	}
}
