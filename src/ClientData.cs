using System.Collections.Generic;

/// <summary>
/// The data of the logged-in session that several screens share: the heroes, items and monster
/// stock as the server last sent them, the team going into the next fight (with the NPC helper),
/// the last fight's result and a few flags that one screen leaves for another.
/// </summary>
public class ClientData
{
	public delegate void Eventhandler ();

	/// <summary>The screens to call after each hero refresh.</summary>
	private static Eventhandler refreshHandlers;

	/// <summary>Some owned hero holds equipment that its level lets it put on (the hero dot of the global bar).</summary>
	public static bool bHasHeroCanEquip;
	/// <summary>The global bar is open; the next bar restores it.</summary>
	public static bool bIsGlobarOn;
	/// <summary>The hero info screen has been entered.</summary>
	public static bool uic_6;
	/// <summary>A hero summon with fragments waits for its reply.</summary>
	public static bool uic_35;

	/// <summary>Called after each hero refresh.</summary>
	public event UpdateRoleData mHeroInfoUpdate;

	/// <summary>One entry per hero series with its status (3 = not owned, 4 = not clickable).</summary>
	public List<QueryHeroInfoRe> HeroStateList = new List<QueryHeroInfoRe> ();
	/// <summary>The owned heroes: the entries of HeroStateList whose status is not 3.</summary>
	public List<QueryHeroInfoRe> HeroInfoList = new List<QueryHeroInfoRe> ();
	/// <summary>The team of the next fight, in slot order, without empty slots.</summary>
	public List<QueryHeroInfoRe> OutHeroInfoList = new List<QueryHeroInfoRe> ();
	/// <summary>The NPC helper (hero id -1) and whether it fights in the next fight.</summary>
	public QueryHeroInfoRe OutNPCHelpHeroInfoRe;
	public bool NPCHelp;
	public List<QuerySoldierRe> SoldierReList = new List<QuerySoldierRe> ();

	public List<PropInfoRe> PropInfoList = new List<PropInfoRe> ();
	public List<EquipInfoRe> EquipInfoList = new List<EquipInfoRe> ();
	public List<StuffInfoRe> StuffInfoList = new List<StuffInfoRe> ();
	public List<QueryFragmentInfoRe> FragmentInfoList = new List<QueryFragmentInfoRe> ();

	/// <summary>FragmentInfoList under the name the props screen uses.</summary>
	public List<QueryFragmentInfoRe> QueryFragmentInfoList {
		get { return FragmentInfoList; }
	}

	/// <summary>Monster stock: the monsters held, the stock size, and the size, price and currency of the next extension.</summary>
	public List<MonsterStockInfoRe> MonsterInfoList = new List<MonsterStockInfoRe> ();
	public int MonsterMaxSize;
	public int MonsterNextIncrement;
	public int MonsterNextPrice;
	public int MonsterCostType;

	/// <summary>The reply to the last fight end.</summary>
	public SendFightEndResp FightEndResp;
	/// <summary>The endless-battle part of the current fight scene (it registers itself).</summary>
	public InfiniteBattleUI InfiniteBattleUI;
	/// <summary>The panel the main city opens when it shows next; TBE = none.</summary>
	public UIC_0_Common.Tabs DefaultTab = UIC_0_Common.Tabs.TBE;
	/// <summary>The building the main city shows unlocking when it shows next; empty = none.</summary>
	public string UnLockBuildingName = string.Empty;

	public static void AddRefreshEventHandler (Eventhandler handler)
	{
		refreshHandlers += handler;
	}

	public static void RemoveRefreshEventHandler (Eventhandler handler)
	{
		refreshHandlers -= handler;
	}

	/// <summary>
	/// Replaces the hero lists with the server's list of QueryHeroInfoRe, then tells the
	/// subscribers of mHeroInfoUpdate and the refresh handlers.
	/// </summary>
	public void RefreshHeroInfo (List<object> list)
	{
		HeroStateList.Clear ();
		HeroInfoList.Clear ();
		bHasHeroCanEquip = false;
		foreach (object o in list) {
			QueryHeroInfoRe hero = (QueryHeroInfoRe)o;
			HeroStateList.Add (hero);
			if (hero.getStatus () != 3) {
				HeroInfoList.Add (hero);
				bHasHeroCanEquip |= CanPutOnEquipment (hero);
			}
		}
		if (mHeroInfoUpdate != null) {
			mHeroInfoUpdate ();
		}
		if (refreshHandlers != null) {
			refreshHandlers ();
		}
	}

	/// <summary>Replaces the monster stock with the server's (MonsterStockInfoRe entries).</summary>
	public void RefreshMonsterInfo (int maxSize, int nextIncrement, int nextPrice, int costType, List<object> list)
	{
		MonsterMaxSize = maxSize;
		MonsterNextIncrement = nextIncrement;
		MonsterNextPrice = nextPrice;
		MonsterCostType = costType;
		MonsterInfoList.Clear ();
		foreach (object o in list) {
			MonsterInfoList.Add ((MonsterStockInfoRe)o);
		}
	}

	/// <summary>Replaces the materials with the server's (StuffInfoRe entries).</summary>
	public void RefreshStuffInfo (List<object> list)
	{
		StuffInfoList.Clear ();
		foreach (object o in list) {
			StuffInfoList.Add ((StuffInfoRe)o);
		}
	}

	/// <summary>The owned hero with this id, or null.</summary>
	public QueryHeroInfoRe TryGetHeroInfoReById (long heroId)
	{
		return HeroInfoList.Find (h => h.getHeroId () == heroId);
	}

	/// <summary>The series entry (owned or not) of this hero number, or null.</summary>
	public QueryHeroInfoRe TryGetHeroInfoReByNo (int heroNo)
	{
		return HeroStateList.Find (h => h.getHeroNo () == heroNo);
	}

	/// <summary>The entry of this hero series, or null.</summary>
	public QueryHeroInfoRe TryGetHeroInfoReBySeriesNo (int seriesNo)
	{
		return HeroStateList.Find (h => h.getSeriesNo () == seriesNo);
	}

	/// <summary>
	/// Rebuilds the team from the formation's slot ids: 0 is an empty slot, -1 the NPC helper; ids
	/// of heroes not owned are left out.
	/// </summary>
	public void UpdateOutHeroInfoList (List<long> heroIds)
	{
		OutHeroInfoList.Clear ();
		foreach (long id in heroIds) {
			QueryHeroInfoRe hero = id == -1 ? OutNPCHelpHeroInfoRe : (id == 0 ? null : TryGetHeroInfoReById (id));
			if (hero != null) {
				OutHeroInfoList.Add (hero);
			}
		}
	}

	/// <summary>
	/// Checks the team before a fight: 0 fit, 1 no hero, 3 two heroes of one soldier type, with
	/// needAlive (trial tower) 2 a hero without HP, and 4 a hero alone (the board lays out two at least).
	/// </summary>
	public int IsOutHeroInfoListValid (bool needAlive)
	{
		if (OutHeroInfoList.Count == 0) {
			return 1;
		}
		for (int i = 0; i < OutHeroInfoList.Count; i++) {
			for (int j = i + 1; j < OutHeroInfoList.Count; j++) {
				if (CommonHelper.Instance.GetSoldierTypeByNo (OutHeroInfoList [i].getSoldierNo ()) == CommonHelper.Instance.GetSoldierTypeByNo (OutHeroInfoList [j].getSoldierNo ())) {
					return 3;
				}
			}
		}
		if (needAlive && OutHeroInfoList.Exists (h => h.getHp () <= 0)) {
			return 2;
		}
		return OutHeroInfoList.Count == 1 ? 4 : 0;
	}

	/// <summary>The number of the team's first hero; 0 without a team.</summary>
	public int GetMainBattleTeamHeroNo ()
	{
		return OutHeroInfoList.Count > 0 ? OutHeroInfoList [0].getHeroNo () : 0;
	}

	/// <summary>
	/// A slot of the hero's "x,x,x" equipment string reads "have" (held, not worn) and the
	/// equipment's level (Equip table, by the hero's Equipments list) is within the hero's level.
	/// </summary>
	private static bool CanPutOnEquipment (QueryHeroInfoRe hero)
	{
		string[] slots = hero.getEquips ().Split (',');
		string[] equipNos = null;
		for (int i = 0; i < slots.Length && i < 3; i++) {
			if (slots [i] != "have") {
				continue;
			}
			if (equipNos == null) {
				equipNos = XMLManager.Instance.HeroXmlVOClass.HeroDict [hero.getHeroNo ().ToString ()].Equipments.Split (',');
			}
			if (XMLManager.Instance.EquipXmlClass.EquipDict [equipNos [i]].level <= hero.getHeroLevel ()) {
				return true;
			}
		}
		return false;
	}
}
