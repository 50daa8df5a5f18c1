// Stand-in of the game's server: the endless battle. The account's <infinite times freeTimes costGolds
// used date coin mysteryNo weekScore maxScore nextWave> keeps its attempts of the day (the first
// freeTimes free, each later one costGolds diamonds), its endless coins, the run's mystery blessing,
// its best score of the week and of all time, and the next wave to hand out; its <item no num price
// costType> rows are the endless items it holds and their price (costType 1 gold coins, else
// diamonds). The ranks are the accounts' places by weekScore (maxScore for the history), the season
// a week ending on Monday 00:00 UTC. Waves are InfiniteFight's flow list 1 of each wave number:
// twenty at the start, ten more each time the client asks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class InfiniteHandler
{
	/// <summary>"No fight is running." in the ErrorCode table.</summary>
	public const int NO_FIGHT = 71044;
	/// <summary>"You have none of this item left." in the ErrorCode table.</summary>
	public const int NO_ITEM = 71045;
	public const int FirstWaves = 20;
	public const int MoreWaves = 10;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_RANKLIST_REQ] = RankList;
		server.Handlers [ServerMessage.SERVER_RMBLIST_REQ] = (session, body) => session.Send (ServerMessage.SERVER_RMBLIST_RESP, Items (session.Account, 1));
		server.Handlers [ServerMessage.SERVER_RMBITEMBUY_REQ] = Buy;
		server.Handlers [ServerMessage.SERVER_INFINITE_REQ] = Waves;
		server.Handlers [ServerMessage.SERVER_USERMBITEM_REQ] = Use;
	}

	/// <summary>The account's endless part, its attempts of an earlier day cleared.</summary>
	public static XElement Part (Account account)
	{
		XElement part = account.Part ("infinite");
		if ((string)part.Attribute ("date") != ActivityHandler.Today) {
			part.SetAttributeValue ("used", 0);
			part.SetAttributeValue ("date", ActivityHandler.Today);
		}
		return part;
	}

	static int Int (XElement part, string name)
	{
		return (int?)part.Attribute (name) ?? 0;
	}

	/// <summary>The role's endless values as the role push carries them: coins, attempts left, the next one's cost.</summary>
	public static void Fill (Account account, LoginResp role)
	{
		XElement part = Part (account);
		role.setInfinitBattleCoin (Int (part, "coin"));
		role.setInfiniteBattleLeftTimes (Math.Max (0, Int (part, "times") - Int (part, "used")));
		role.setInfiniteBattleCostGolds (Int (part, "used") < Int (part, "freeTimes") ? 0 : Int (part, "costGolds"));
	}

	/// <summary>The 1-based place of the account by that score among the accounts that have one; 0 without a score.</summary>
	public static int Rank (World world, Account account, string score)
	{
		List<Account> ranked = Ranked (world, score);
		return ranked.IndexOf (account) + 1;
	}

	static List<Account> Ranked (World world, string score)
	{
		return world.Accounts ().Where (a => Int (a.Part ("infinite"), score) > 0).OrderByDescending (a => Int (a.Part ("infinite"), score)).ToList ();
	}

	private static void RankList (Session session, byte[] body)
	{
		RankListResp response = new RankListResp ();
		List<Account> ranked = Ranked (session.Server.World, "weekScore");
		response.setResult (1);
		response.setRank (ranked.IndexOf (session.Account) + 1);
		DateTime now = DateTime.UtcNow;
		DateTime end = now.Date.AddDays (((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7 + (now.DayOfWeek == DayOfWeek.Monday ? 7 : 0));
		response.setRemainTime ((long)(end - now).TotalMilliseconds);
		List<object> top = new List<object> ();
		foreach (Account account in ranked.Take (10)) {
			RankRe row = new RankRe ();
			row.setRank (top.Count + 1);
			row.setRoleName ((string)account.Role.Attribute ("roleName"));
			row.setScore (Int (account.Part ("infinite"), "weekScore"));
			top.Add (row);
		}
		response.setTopRankList (top);
		response.setTopRankListCount (top.Count);
		session.Send (ServerMessage.SERVER_RANKLIST_RESP, response);
	}

	/// <summary>The item list with that result.</summary>
	static QueryInfiniteItemResp Items (Account account, int result)
	{
		XElement part = Part (account);
		QueryInfiniteItemResp response = new QueryInfiniteItemResp ();
		response.setResult (result);
		response.setMysteryNo (Int (part, "mysteryNo"));
		response.setInfiniteItemList (World.Messages<InfiniteItemInfoRe> (part, "item"));
		response.setInfiniteItemListCount (response.getInfiniteItemList ().Count);
		return response;
	}

	/// <summary>One more of an item for its price in its money; too little money is refused.</summary>
	private static void Buy (Session session, byte[] body)
	{
		int no = GameServer.Decode<BuyInfiniteItemReq> (body).getNo ();
		Account account = session.Account;
		XElement item = Part (account).Elements ("item").FirstOrDefault (e => (int)e.Attribute ("no") == no);
		int result = ShopHandler.NOT_ON_SALE;
		if (item != null) {
			string money = (int)item.Attribute ("costType") == 1 ? "coin" : "gold";
			int price = (int)item.Attribute ("price");
			if (account.RoleValue (money) < price) {
				result = money == "coin" ? ShopHandler.NOT_ENOUGH_COIN : ShopHandler.NOT_ENOUGH_GOLD;
			} else {
				account.AddToRole (money, -price);
				item.SetAttributeValue ("num", (int)item.Attribute ("num") + 1);
				LoginHandler.PushRole (session);
				result = 1;
			}
		}
		session.Send (ServerMessage.SERVER_RMBITEMBUY_RESP, Items (account, result));
	}

	/// <summary>
	/// Starts an endless fight: an attempt is left and its cost (diamonds) and stamina (Settings
	/// InfiniteBattleForceCostValue) are at hand; they are spent and the first waves go with the reply.
	/// </summary>
	public static int Start (Session session, StartFightResp response)
	{
		Account account = session.Account;
		XElement part = Part (account);
		LoginResp role = new LoginResp ();
		Fill (account, role);
		if (role.getInfiniteBattleLeftTimes () <= 0) {
			return FightHandler.NO_FIGHTS_LEFT;
		}
		if (account.RoleValue ("gold") < role.getInfiniteBattleCostGolds ()) {
			return ShopHandler.NOT_ENOUGH_GOLD;
		}
		int stamina = Tables.Int ("Settings", "InfiniteBattleForceCostValue", "Value");
		if (CampaignHandler.Force (account) < stamina) {
			return FightHandler.NOT_ENOUGH_FORCE;
		}
		CampaignHandler.SpendForce (account, stamina);
		part.SetAttributeValue ("used", Int (part, "used") + 1);
		account.AddToRole ("gold", -role.getInfiniteBattleCostGolds ());
		part.SetAttributeValue ("nextWave", 1);
		response.setEnemyInfoList (NextWaves (part, FirstWaves));
		LoginHandler.PushRole (session);
		return 1;
	}

	static List<object> NextWaves (XElement part, int count)
	{
		List<object> waves = new List<object> ();
		int next = Int (part, "nextWave");
		for (int i = 0; i < count; i++) {
			EnemyInfoRe wave = new EnemyInfoRe ();
			wave.setTime (next + i);
			wave.setFlowListNo (1);
			waves.Add (wave);
		}
		part.SetAttributeValue ("nextWave", next + count);
		return waves;
	}

	/// <summary>Ten more waves of the running endless fight.</summary>
	private static void Waves (Session session, byte[] body)
	{
		InfiniteEnemyResp response = new InfiniteEnemyResp ();
		response.setEnemyInfoList (new List<object> ());
		if (FightHandler.Running (session.Account, 2) == null) {
			response.setResult (NO_FIGHT);
		} else {
			response.setEnemyInfoList (NextWaves (Part (session.Account), MoreWaves));
			response.setResult (1);
		}
		response.setEnemyInfoListCount (response.getEnemyInfoList ().Count);
		session.Send (ServerMessage.SERVER_INFINITE_RESP, response);
	}

	/// <summary>Uses one held item in the running endless fight.</summary>
	private static void Use (Session session, byte[] body)
	{
		int no = GameServer.Decode<UseInfinitePropReq> (body).getPropNo ();
		XElement item = Part (session.Account).Elements ("item").FirstOrDefault (e => (int)e.Attribute ("no") == no);
		UseInfinitePropResp response = new UseInfinitePropResp ();
		if (FightHandler.Running (session.Account, 2) == null) {
			response.setResult (NO_FIGHT);
		} else if (item == null || (int)item.Attribute ("num") <= 0) {
			response.setResult (NO_ITEM);
		} else {
			item.SetAttributeValue ("num", (int)item.Attribute ("num") - 1);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_USERMBITEM_RESP, response);
	}

	/// <summary>
	/// The end of an endless fight: 10 points and an endless coin a kill, 10 gold coins a kill, all
	/// doubled when the score beats the account's best of all time; the week's and the history's
	/// places before and after, and the best scores kept.
	/// </summary>
	public static void End (Account account, World world, SendFightEndReq request, SendFightEndResp response)
	{
		XElement part = Part (account);
		int kills = request.getKillMonsterNum ();
		int score = kills * 10;
		response.setCurrRank (Rank (world, account, "weekScore"));
		response.setPastRank (Rank (world, account, "maxScore"));
		response.setInfiniteScore (score);
		int twice = score > Int (part, "maxScore") ? 2 : 1;
		response.setCurrTopFlag ((byte)(score > Int (part, "weekScore") ? 1 : 0));
		response.setPastTopFlag ((byte)(twice == 2 ? 1 : 0));
		response.setMaxScore (Math.Max (score, Int (part, "maxScore")));
		part.SetAttributeValue ("weekScore", Math.Max (score, Int (part, "weekScore")));
		part.SetAttributeValue ("maxScore", response.getMaxScore ());
		response.setCurrMaxRank (Rank (world, account, "weekScore"));
		response.setPastMaxRank (Rank (world, account, "maxScore"));
		response.setDropInfiniteCoin (kills * twice);
		response.setDropGold (kills * 10 * twice);
		part.SetAttributeValue ("coin", Int (part, "coin") + kills * twice);
		account.AddToRole ("coin", kills * 10 * twice);
	}
}
