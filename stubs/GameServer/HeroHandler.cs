// Stand-in of the game's server: the heroes and what they command. The queries of the main city's
// data burst answer from the account's <heroes>, <troops>, <monsters> and <stuff> elements, each
// child a row named as the fields of its message (QueryHeroInfoRe, QuerySoldierRe,
// MonsterStockInfoRe, StuffInfoRe). A hero's equips are three slots "x,x,x" in the order of its
// Hero.xml Equipments: the worn equipment's No, "have" (held in <equips>, not worn), "mix" (can be
// made) or empty. Level-ups, promotions, wearing and troop training follow the game's tables (Hero,
// HeroUpgrade, HeroPatch, TroopConfig, Props, Equip, Settings), change the hero, its coins and items,
// and push what changed (role, item lists, heroes) before the reply.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class HeroHandler
{
	/// <summary>Codes of the ErrorCode table: too few coins, too few fragments, equipment missing, level cap.</summary>
	public const int NOT_ENOUGH_COIN = 71016;
	public const int NOT_ENOUGH_FRAGMENTS = 71040;
	public const int NO_EQUIPMENT = 71041;
	public const int LEVEL_CAP = 71042;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYHEROINFO_REQ] = QueryHeroes;
		server.Handlers [ServerMessage.SERVER_QUERYSOLDIER_REQ] = QueryTroops;
		server.Handlers [ServerMessage.SERVER_QUERYMONSTER_REQ] = QueryMonsters;
		server.Handlers [ServerMessage.SERVER_QUERYSTUFF_REQ] = QueryStuff;
		server.Handlers [ServerMessage.SERVER_HEROLEVELUP_REQ] = LevelUp;
		server.Handlers [ServerMessage.SERVER_UPGRADEHEROBYEQUIPMENT_REQ] = PromoteByEquipment;
		server.Handlers [ServerMessage.SERVER_UPGRADEHEROBYFRAGMENT_REQ] = PromoteByFragments;
		server.Handlers [ServerMessage.SERVER_DRESSEQUIP_REQ] = Wear;
		server.Handlers [ServerMessage.SERVER_EQUIPFORMULA_REQ] = Mix;
		server.Handlers [ServerMessage.SERVER_SOLDIERUPGRADE_REQ] = TrainTroop;
	}

	private static XElement Hero (Account account, long heroId)
	{
		return account.Part ("heroes").Elements ("hero").FirstOrDefault (hero => (long)hero.Attribute ("heroId") == heroId && (int)hero.Attribute ("status") != 3);
	}

	/// <summary>The hero's slot of that equipment (its Hero.xml Equipments), or -1.</summary>
	private static int Slot (XElement hero, int equipNo)
	{
		return hero == null ? -1 : System.Array.IndexOf (((string)Tables.Row ("Hero", (string)hero.Attribute ("heroNo")).Attribute ("Equipments")).Split (','), equipNo.ToString ());
	}

	private static int Int (XElement element, string name)
	{
		return (int)element.Attribute (name);
	}

	/// <summary>Pushes every hero series, as the client's hero query gets it.</summary>
	public static void PushHeroes (Session session)
	{
		QueryHeroInfoResp response = new QueryHeroInfoResp ();
		response.setResult (1);
		response.setHeroInfoList (World.Messages<QueryHeroInfoRe> (session.Account.Part ("heroes"), "hero"));
		response.setHeroInfoListSize (response.getHeroInfoList ().Count);
		session.Send (ServerMessage.SERVER_QUERYHEROINFO_RESQ, response);
	}

	/// <summary>One level for the HeroUpgrade cost of the current level, up to min(Hero MaxLevel, the role's curHeroLevelLimit).</summary>
	private static void LevelUp (Session session, byte[] body)
	{
		Account account = session.Account;
		XElement hero = Hero (account, GameServer.Decode<HeroLevelUpReq> (body).getHeroId ());
		HeroLevelUpResp response = new HeroLevelUpResp ();
		if (hero == null) {
			response.setResult (LEVEL_CAP);
			session.Send (ServerMessage.SERVER_HEROLEVELUP_RESP, response);
			return;
		}
		int level = Int (hero, "heroLevel");
		string heroNo = (string)hero.Attribute ("heroNo");
		XElement cost = Tables.Row ("HeroUpgrade", level);
		if (level >= System.Math.Min (Tables.Int ("Hero", heroNo, "MaxLevel"), account.RoleValue ("curHeroLevelLimit")) || cost == null) {
			response.setResult (LEVEL_CAP);
		} else if (account.RoleValue ("coin") < Int (cost, "CoinsCost")) {
			response.setResult (NOT_ENOUGH_COIN);
		} else {
			account.AddToRole ("coin", -Int (cost, "CoinsCost"));
			hero.SetAttributeValue ("heroLevel", level + 1);
			hero.SetAttributeValue ("power", Int (hero, "power") + Tables.Int ("Hero", heroNo, "AttackAdd"));
			hero.SetAttributeValue ("strength", Int (hero, "strength") + Tables.Int ("Hero", heroNo, "HealthAdd"));
			hero.SetAttributeValue ("guild", Int (hero, "guild") + Tables.Int ("Hero", heroNo, "GuideAdd"));
			LoginHandler.PushRole (session);
			response = World.Message<HeroLevelUpResp> (hero);
			response.setCoin (account.RoleValue ("coin"));
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_HEROLEVELUP_RESP, response);
	}

	/// <summary>With all three slots worn, the hero becomes its EquipUpgradeHeroNo, its slots empty.</summary>
	private static void PromoteByEquipment (Session session, byte[] body)
	{
		XElement hero = Hero (session.Account, GameServer.Decode<UpgradeHeroByEquipReq> (body).getHeroId ());
		UpgradeHeroByEquipResp response = new UpgradeHeroByEquipResp ();
		string[] slots = hero == null ? new string[0] : ((string)hero.Attribute ("equips")).Split (',');
		string after = hero == null ? "-1" : (string)Tables.Row ("Hero", (string)hero.Attribute ("heroNo")).Attribute ("EquipUpgradeHeroNo");
		if (slots.Length < 3 || slots.Any (slot => slot == string.Empty || slot == "have" || slot == "mix") || after == "-1") {
			response.setResult (NO_EQUIPMENT);
		} else {
			response.setHeroId ((long)hero.Attribute ("heroId"));
			response.setBeforeHeroNo (Int (hero, "heroNo"));
			response.setAfterHeroNo (int.Parse (after));
			hero.SetAttributeValue ("heroNo", after);
			hero.SetAttributeValue ("equips", ",,");
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_UPGRADEHEROBYEQUIPMENT_RESP, response);
	}

	/// <summary>
	/// The fragment (HeroPatch) names its hero series. Enough fragments (the FragmentNum of the hero
	/// made) and coins (its FragmentUpdateCostCoinNum) make a fragment-only series' hero (status 3
	/// becomes owned, level 1, with a new hero id) or promote the owned hero to its FragmentUpdateHeroNo.
	/// </summary>
	private static void PromoteByFragments (Session session, byte[] body)
	{
		Account account = session.Account;
		UpgradeHeroByFragmentReq request = GameServer.Decode<UpgradeHeroByFragmentReq> (body);
		UpgradeHeroByFragmentResp response = new UpgradeHeroByFragmentResp ();
		XElement patch = Tables.Row ("HeroPatch", request.getFragmentNo ());
		XElement hero = patch == null ? null : account.Part ("heroes").Elements ("hero").FirstOrDefault (h => (string)h.Attribute ("seriesNo") == (string)patch.Attribute ("HeroNo"));
		bool make = hero != null && Int (hero, "status") == 3;
		string target = hero == null ? "-1" : make ? (string)hero.Attribute ("heroNo") : (string)Tables.Row ("Hero", (string)hero.Attribute ("heroNo")).Attribute ("FragmentUpdateHeroNo");
		if (target == "-1" || target != request.getCreateHeroNo ().ToString ()) {
			response.setResult (NOT_ENOUGH_FRAGMENTS);
		} else if (ItemHandler.Count (account, ItemHandler.PATCH, request.getFragmentNo ()) < Tables.Int ("Hero", target, "FragmentNum")) {
			response.setResult (NOT_ENOUGH_FRAGMENTS);
		} else if (account.RoleValue ("coin") < Tables.Int ("Hero", target, "FragmentUpdateCostCoinNum")) {
			response.setResult (NOT_ENOUGH_COIN);
		} else {
			ItemHandler.Take (account, ItemHandler.PATCH, request.getFragmentNo (), Tables.Int ("Hero", target, "FragmentNum"));
			account.AddToRole ("coin", -Tables.Int ("Hero", target, "FragmentUpdateCostCoinNum"));
			response.setBeforeHeroNo (Int (hero, "heroNo"));
			if (make) {
				hero.SetAttributeValue ("heroId", account.Part ("heroes").Elements ("hero").Max (h => (long)h.Attribute ("heroId")) + 1);
				hero.SetAttributeValue ("status", 1);
				hero.SetAttributeValue ("equips", ",,");
			}
			hero.SetAttributeValue ("heroNo", target);
			response.setHeroId ((long)hero.Attribute ("heroId"));
			response.setAfterHeroNo (int.Parse (target));
			ItemHandler.SendFragments (session);
			LoginHandler.PushRole (session);
			PushHeroes (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_UPGRADEHEROBYFRAGMENT_RESP, response);
	}

	/// <summary>Wears a held equipment in its slot (marked "have") once the hero's level reaches the equipment's.</summary>
	private static void Wear (Session session, byte[] body)
	{
		Account account = session.Account;
		DressEquipReq request = GameServer.Decode<DressEquipReq> (body);
		XElement hero = Hero (account, request.getHeroId ());
		DressEquipResp response = new DressEquipResp ();
		int slot = Slot (hero, request.getEquipNo ());
		string[] slots = slot < 0 ? null : ((string)hero.Attribute ("equips")).Split (',');
		if (slots == null || slots [slot] != "have" || ItemHandler.Count (account, ItemHandler.EQUIP, request.getEquipNo ()) < 1
			|| Tables.Int ("Equip", request.getEquipNo (), "Level") > Int (hero, "heroLevel")) {
			response.setResult (NO_EQUIPMENT);
		} else {
			slots [slot] = request.getEquipNo ().ToString ();
			hero.SetAttributeValue ("equips", string.Join (",", slots));
			ItemHandler.Take (account, ItemHandler.EQUIP, request.getEquipNo (), 1);
			ItemHandler.SendEquips (session);
			response.setHeroId (request.getHeroId ());
			response.setEquips (string.Join (",", slots));
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_DRESSEQUIP_RESP, response);
	}

	/// <summary>
	/// Makes the equipment of a slot marked "mix" by its EquipMixFormula row: the materials (Type 1
	/// "equipNo,count") and the coins (Type 2) are spent, and the hero wears it in the slot, as the
	/// client shows it.
	/// </summary>
	private static void Mix (Session session, byte[] body)
	{
		Account account = session.Account;
		EquipFormulaReq request = GameServer.Decode<EquipFormulaReq> (body);
		XElement hero = Hero (account, request.getHeroId ());
		EquipFormulaResp response = new EquipFormulaResp ();
		XElement formula = Tables.Row ("EquipMixFormula", request.getEquipNo ());
		int slot = Slot (hero, request.getEquipNo ());
		string[] slots = slot < 0 ? null : ((string)hero.Attribute ("equips")).Split (',');
		int cost = 0;
		bool held = formula != null;
		foreach (XElement item in formula == null ? new XElement[0] : formula.Elements ("Item")) {
			string[] value = ((string)item.Attribute ("Value")).Split (',');
			if ((int)item.Attribute ("Type") == 2) {
				cost = int.Parse (value [0]);
			} else {
				held &= ItemHandler.Count (account, ItemHandler.EQUIP, int.Parse (value [0])) >= int.Parse (value [1]);
			}
		}
		if (slots == null || slots [slot] != "mix" || !held) {
			response.setResult (NO_EQUIPMENT);
		} else if (account.RoleValue ("coin") < cost) {
			response.setResult (NOT_ENOUGH_COIN);
		} else {
			foreach (XElement item in formula.Elements ("Item")) {
				string[] value = ((string)item.Attribute ("Value")).Split (',');
				if ((int)item.Attribute ("Type") == 1) {
					ItemHandler.Take (account, ItemHandler.EQUIP, int.Parse (value [0]), int.Parse (value [1]));
				}
			}
			account.AddToRole ("coin", -cost);
			slots [slot] = request.getEquipNo ().ToString ();
			hero.SetAttributeValue ("equips", string.Join (",", slots));
			ItemHandler.SendEquips (session);
			LoginHandler.PushRole (session);
			response.setHeroId (request.getHeroId ());
			response.setEquips (string.Join (",", slots));
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_EQUIPFORMULA_RESP, response);
	}

	/// <summary>
	/// Feeds props and equipment (their SoldierExp a piece) to the hero's troop: the experience
	/// carries over TroopConfig levels while the next level's Color stays below the hero's; beyond
	/// that cap (or the top level) it is lost and not paid for. Each point paid costs Settings
	/// SoldierExpCostGoldPerPoint coins.
	/// </summary>
	private static void TrainTroop (Session session, byte[] body)
	{
		Account account = session.Account;
		SoldierUpgradeReq request = GameServer.Decode<SoldierUpgradeReq> (body);
		XElement hero = Hero (account, request.getHeroId ());
		SoldierUpgradeResp response = new SoldierUpgradeResp ();
		long exp = 0;
		foreach (ItemInfoForSoldierUpgradeRe item in request.getItemList ()) {
			bool prop = item.getItemType () == ItemHandler.PROP;
			if (hero == null || item.getCount () < 1 || ItemHandler.Count (account, item.getItemType (), item.getItemNo ()) < item.getCount ()) {
				response.setResult (ItemHandler.NOT_ENOUGH_ITEMS);
				session.Send (ServerMessage.SERVER_SOLDIERUPGRADE_RESP, response);
				return;
			}
			exp += (long)Tables.Int (prop ? "Props" : "Equip", item.getItemNo (), "SoldierExp") * item.getCount ();
		}
		string troop = (string)hero.Attribute ("soldierNo");
		long have = Int (hero, "soldierExp"), paid = 0;
		int heroColor = Tables.Int ("Hero", (string)hero.Attribute ("heroNo"), "Color");
		while (exp > 0 && Tables.Int ("TroopConfig", troop, "LevelExp") != -1) {
			long room = Tables.Int ("TroopConfig", troop, "LevelExp") - have;
			string next = (string)Tables.Row ("TroopConfig", troop).Attribute ("NextLevelNo");
			bool capped = Tables.Int ("TroopConfig", next, "Color") >= heroColor;
			if (exp < room || capped) {
				long taken = System.Math.Min (exp, room);
				have += taken;
				paid += taken;
				break;
			}
			exp -= room;
			paid += room;
			troop = next;
			have = 0;
		}
		long cost = paid * Tables.Int ("Settings", "SoldierExpCostGoldPerPoint", "Value");
		if (account.RoleValue ("coin") < cost) {
			response.setResult (NOT_ENOUGH_COIN);
		} else {
			foreach (ItemInfoForSoldierUpgradeRe item in request.getItemList ()) {
				ItemHandler.Take (account, item.getItemType (), item.getItemNo (), item.getCount ());
			}
			account.AddToRole ("coin", -cost);
			hero.SetAttributeValue ("soldierNo", troop);
			hero.SetAttributeValue ("soldierExp", have);
			// Both lists, as the troop screen rebuilds once it has the props, equipment and heroes again.
			ItemHandler.Push (session, new[] { ItemHandler.PROP, ItemHandler.EQUIP });
			LoginHandler.PushRole (session);
			PushHeroes (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_SOLDIERUPGRADE_RESP, response);
	}

	/// <summary>Hero id 0 asks for every hero series, another id for that hero alone.</summary>
	private static void QueryHeroes (Session session, byte[] body)
	{
		long heroId = GameServer.Decode<QueryHeroInfoReq> (body).getHeroId ();
		QueryHeroInfoResp response = new QueryHeroInfoResp ();
		response.setResult (1);
		response.setHeroInfoList (World.Messages<QueryHeroInfoRe> (session.Account.Part ("heroes"), "hero"));
		if (heroId != 0) {
			response.getHeroInfoList ().RemoveAll (hero => ((QueryHeroInfoRe)hero).getHeroId () != heroId);
		}
		response.setHeroInfoListSize (response.getHeroInfoList ().Count);
		session.Send (ServerMessage.SERVER_QUERYHEROINFO_RESQ, response);
	}

	private static void QueryTroops (Session session, byte[] body)
	{
		QuerySoldierResp response = new QuerySoldierResp ();
		response.setResult (1);
		response.setSoldierList (World.Messages<QuerySoldierRe> (session.Account.Part ("troops"), "troop"));
		response.setSoldierListSize (response.getSoldierList ().Count);
		session.Send (ServerMessage.SERVER_QUERYSOLDIER_RESP, response);
	}

	/// <summary>The stock's size and the price of its next extension are attributes of <monsters>.</summary>
	private static void QueryMonsters (Session session, byte[] body)
	{
		QueryMonsterStockInfoResp response = World.Message<QueryMonsterStockInfoResp> (session.Account.Part ("monsters"));
		response.setResult (1);
		response.setMonsterList (World.Messages<MonsterStockInfoRe> (session.Account.Part ("monsters"), "monster"));
		response.setMonsterListSize (response.getMonsterList ().Count);
		session.Send (ServerMessage.SERVER_QUERYMONSTER_RESP, response);
	}

	private static void QueryStuff (Session session, byte[] body)
	{
		QueryStuffInfoResp response = new QueryStuffInfoResp ();
		response.setResult (1);
		response.setStuffList (World.Messages<StuffInfoRe> (session.Account.Part ("stuff"), "item"));
		response.setStuffListSize (response.getStuffList ().Count);
		session.Send (ServerMessage.SERVER_QUERYSTUFF_RESP, response);
	}
}
