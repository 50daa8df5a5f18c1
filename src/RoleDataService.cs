using System.Collections.Generic;

/// <summary>
/// Holds the logged-in role (M_RoleData) and tells the subscribed screens (m_UpdateRoleData) each
/// time a value of it changes or a new role record is set. Also keeps what the screens hand each
/// other about the role: campaign progress, the stage last clicked, the trial tower and the gold
/// exchange, and how the last fight ended.
/// The replies that change the role's values on the server (a reward claimed, gold exchanged,
/// stamina bought...) carry no totals, and no screen adds an amount itself: the server sends the
/// role's basic info (SERVER_QUERYROLEINFO_RESP, the role fields of the login reply) whenever it
/// changes them, before its reply, and that is copied into M_RoleData here.
/// </summary>
public class RoleDataService
{
	/// <summary>Campaign progress: the chapter and the stage in it that the role has reached (1-based).</summary>
	public class CarbonProgress
	{
		public int CarbonIndex = 1;
		public int SubCarbonIndex = 1;
	}

	private static RoleDataService instance;

	public static RoleDataService Instance {
		get {
			if (instance == null) {
				instance = new RoleDataService ();
			}
			return instance;
		}
	}

	/// <summary>Called after any change of M_RoleData.</summary>
	public event UpdateRoleData m_UpdateRoleData;

	private RoleData roleData;

	/// <summary>Setting a new record tells the subscribers too.</summary>
	public RoleData M_RoleData {
		get { return roleData; }
		set {
			if (roleData != null) {
				roleData.mChanged = null;
			}
			roleData = value;
			roleData.mChanged = NotifyRoleDataChanged;
			NotifyRoleDataChanged ();
		}
	}

	public CarbonProgress RoleCarbonData = new CarbonProgress ();

	/// <summary>The chapter and stage the player last opened (1-based).</summary>
	public int clickCarbonIndex;
	public int clickSubIndex;
	/// <summary>The opened chapter is entered for the first time (plays its intro).</summary>
	public bool clickCarbonIsFirst;
	/// <summary>What the stage screen does after a fight: 0 nothing, 1 replay, 2 next stage.</summary>
	public int FightEndOption;
	public int FightIsWin;
	public int FightSwitchType;
	/// <summary>The stage screen shows the three-star animation.</summary>
	public bool OpenManyStars;
	/// <summary>A fight is running.</summary>
	public bool Fighting;

	/// <summary>Trial tower: its level, the floors passed, the floor clicked, the flow of the next floor and the tries left.</summary>
	public int DragonLevel;
	public int DragonIndex;
	public int DragonClickIndex;
	public int DragonFlowIndex;
	public int DragonLeftTime;

	/// <summary>Hero ids of the endless-battle team.</summary>
	public List<long> InfiniteBattleTeam = new List<long> ();

	/// <summary>Gold exchange: the coins one exchange gives, the diamonds it costs, exchanges allowed and done today.</summary>
	public int GetGold;
	public int NeedDiamond;
	public int MaxGoldExchangeTime;
	public int CurrentGoldExchangeTime;

	private RoleDataService ()
	{
		M_RoleData = new RoleData ();
		Client.NetMessageDispather.addEventListener (ServerMessage.SERVER_QUERYROLEINFO_RESP, OnRoleInfoResp);
	}

	/// <summary>The role's values as the server has them now; each changed value tells the subscribers.</summary>
	private void OnRoleInfoResp (int messageId, object args)
	{
		LoginResp resp = (LoginResp)args;
		if (resp.getResult () != 1 || resp.getRoleId () != roleData.mRoleId) {
			return;
		}
		roleData.m_RoleName = resp.getRoleName ();
		roleData.m_IconName = resp.getIconName ();
		roleData.m_Level = resp.getLevel ();
		roleData.m_CurrentExp = resp.getCurrentExp ();
		roleData.m_MaxExp = resp.getMaxExp ();
		roleData.m_CurHeroLevelLimit = resp.getCurHeroLevelLimit ();
		roleData.m_Gold = resp.getGold ();
		roleData.m_Coin = resp.getCoin ();
		roleData.m_CaptainId = resp.getCaptainId ();
		roleData.goldVipLeftDays = resp.getGoldVipLeftDays ();
		roleData.silverVipLeftDays = resp.getSilverVipLeftDays ();
		roleData.m_FirstChargeFlag = resp.getFirstChargeFlag ();
		roleData.m_InfinitBattleCoin = resp.getInfinitBattleCoin ();
		roleData.m_InfiniteBattleLeftTimes = resp.getInfiniteBattleLeftTimes ();
		roleData.m_InfiniteBattleCostGolds = resp.getInfiniteBattleCostGolds ();
	}

	/// <summary>The level a hero can reach now: its own maximum, capped by the role's hero level limit.</summary>
	public int GetHeroMaxLevel (HeroItemData hero)
	{
		return System.Math.Min (hero.MaxLevel, roleData.m_CurHeroLevelLimit);
	}

	private void NotifyRoleDataChanged ()
	{
		if (m_UpdateRoleData != null) {
			m_UpdateRoleData ();
		}
	}
}
