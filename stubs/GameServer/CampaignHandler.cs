// Stand-in of the game's server: the campaign. Progress (QueryCarbonResp's fields) and the stars of
// each chapter (<stars> rows named as CarbonStarsItemRe's fields, a digit a stage) are the account's
// <carbon> element; the trial tower's progress (QueryDragonProgressResp's fields) is <dragon>.
// The stages are the client's Carbon table (beside the program): a stage's stamina cost and its
// drops, DropItemNo "type,no,num;..." (type 11 gold coins, 12 diamonds, 5 equipment, 6 props, 2
// fragments). Each stage
// has challengeTimes attempts a day (an attribute of the account's <stages>, by default 10); a
// <stage duplicateNo stepNo used date npcHero> row under <stages> keeps the attempts used on date
// and the NPC helper that the stage offers ("heroNo_level"). Stamina is ShopHandler's <force>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public static class CampaignHandler
{
	/// <summary>Attempts a day at each stage unless the account's &lt;stages challengeTimes&gt; says otherwise.</summary>
	public const int ChallengeTimes = 10;
	/// <summary>"No attempts are left today for this stage." in the ErrorCode table.</summary>
	public const int NO_ATTEMPTS_LEFT = 75155;
	/// <summary>"Not enough stamina." (the sweep's) in the ErrorCode table.</summary>
	public const int NOT_ENOUGH_FORCE = 71073;
	/// <summary>"This stage is not open yet." in the ErrorCode table: also a sweep of a stage short of three stars.</summary>
	public const int STAGE_LOCKED = 71033;
	/// <summary>"Not enough stars in this chapter." in the ErrorCode table.</summary>
	public const int NOT_ENOUGH_STARS = 75157;
	/// <summary>"This hero has been recruited already." in the ErrorCode table.</summary>
	public const int HERO_OWNED = 75158;

	private static XElement carbonTable;
	private static XElement exchangeTable;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYCARBON_REQ] = QueryProgress;
		server.Handlers [ServerMessage.SERVER_CARBONSTARS_REQ] = QueryStars;
		server.Handlers [ServerMessage.SERVER_DRAGONPROGESS_REQ] = QueryDragon;
		server.Handlers [ServerMessage.SERVER_QUERYCARBONDETAIL_REQ] = QueryStage;
		server.Handlers [ServerMessage.SERVER_SWEEP_REQ] = Sweep;
		server.Handlers [ServerMessage.SERVER_CARBONSTAREXCHANGE_REQ] = ExchangeHero;
	}

	private static void QueryProgress (Session session, byte[] body)
	{
		QueryCarbonResp response = World.Message<QueryCarbonResp> (session.Account.Part ("carbon"));
		response.setResult (1);
		session.Send (ServerMessage.SERVER_QUERYCARBON_RESP, response);
	}

	private static void QueryStars (Session session, byte[] body)
	{
		QueryCarbonStarsResp response = new QueryCarbonStarsResp ();
		response.setResult (1);
		response.setStarsInfoList (World.Messages<CarbonStarsItemRe> (session.Account.Part ("carbon"), "stars"));
		response.setStarsInfoListSize (response.getStarsInfoList ().Count);
		session.Send (ServerMessage.SERVER_CARBONSTARS_RESP, response);
	}

	private static void QueryDragon (Session session, byte[] body)
	{
		QueryDragonProgressResp response = World.Message<QueryDragonProgressResp> (session.Account.Part ("dragon"));
		response.setResult (1);
		session.Send (ServerMessage.SERVER_DRAGONPROGESS_RESP, response);
	}

	private static XElement Table (ref XElement table, string name)
	{
		if (table == null) {
			table = XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "Config", name + ".xml")).Root;
		}
		return table;
	}

	/// <summary>The stage's row of the Carbon table (the chapter's Property No, the stage's No), or null.</summary>
	public static XElement Stage (int chapter, int stage)
	{
		XElement property = Table (ref carbonTable, "Carbon").Elements ("Property").FirstOrDefault (p => (int)p.Attribute ("No") == chapter);
		return property == null ? null : property.Elements ().FirstOrDefault (e => (int)e.Attribute ("No") == stage);
	}

	/// <summary>Whether the account has reached the stage: an earlier chapter, or the current one up to its current stage.</summary>
	public static bool Reached (Account account, int chapter, int stage)
	{
		XElement carbon = account.Part ("carbon");
		int current = (int)carbon.Attribute ("carbonIndex");
		return chapter < current || chapter == current && stage <= (int)carbon.Attribute ("subCarbonIndex");
	}

	/// <summary>The account's row of the stage, made when missing, its attempts of an earlier day cleared.</summary>
	private static XElement StageRow (Account account, int chapter, int stage)
	{
		XElement stages = account.Part ("stages");
		XElement row = stages.Elements ("stage").FirstOrDefault (e => (int)e.Attribute ("duplicateNo") == chapter && (int)e.Attribute ("stepNo") == stage);
		if (row == null) {
			row = new XElement ("stage", new XAttribute ("duplicateNo", chapter), new XAttribute ("stepNo", stage));
			stages.Add (row);
		}
		if ((string)row.Attribute ("date") != ActivityHandler.Today) {
			row.SetAttributeValue ("used", 0);
		}
		row.SetAttributeValue ("date", ActivityHandler.Today);
		return row;
	}

	private static int Total (Account account)
	{
		return (int?)account.Part ("stages").Attribute ("challengeTimes") ?? ChallengeTimes;
	}

	/// <summary>The attempts left today at the stage.</summary>
	public static int Left (Account account, int chapter, int stage)
	{
		return Total (account) - (int)StageRow (account, chapter, stage).Attribute ("used");
	}

	/// <summary>Spends attempts at the stage and its stamina cost each.</summary>
	public static void Spend (Account account, int chapter, int stage, int runs)
	{
		XElement row = StageRow (account, chapter, stage);
		row.SetAttributeValue ("used", (int)row.Attribute ("used") + runs);
		SpendForce (account, runs * (int)Stage (chapter, stage).Attribute ("CostForce"));
	}

	/// <summary>Spends stamina, as of now.</summary>
	public static void SpendForce (Account account, int amount)
	{
		XElement force = ShopHandler.Stamina (account, DateTime.UtcNow);
		force.SetAttributeValue ("force", (int)force.Attribute ("force") - amount);
	}

	/// <summary>The stamina the account has now.</summary>
	public static int Force (Account account)
	{
		return (int)ShopHandler.Stamina (account, DateTime.UtcNow).Attribute ("force");
	}

	/// <summary>The stage's drops: type, number, count.</summary>
	private static List<int[]> Drops (XElement stage)
	{
		List<int[]> drops = new List<int[]> ();
		foreach (string drop in ((string)stage.Attribute ("DropItemNo")).Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
			drops.Add (Array.ConvertAll (drop.Split (','), int.Parse));
		}
		return drops;
	}

	/// <summary>The stage's detail: attempts, drops and NPC helper; a stage not reached is refused.</summary>
	private static void QueryStage (Session session, byte[] body)
	{
		QueryCarbonDetailReq request = GameServer.Decode<QueryCarbonDetailReq> (body);
		int chapter = request.getDuplicateNo (), stage = request.getStepNo ();
		QueryCarbonDetailResp response = new QueryCarbonDetailResp ();
		response.setNpcHero (string.Empty);
		response.setRewardList (new List<object> ());
		XElement row = Stage (chapter, stage);
		if (row == null || !Reached (session.Account, chapter, stage)) {
			response.setResult (STAGE_LOCKED);
		} else {
			response.setResult (1);
			response.setTotalChallengeTimes (Total (session.Account));
			response.setLeftChallengeTimes (Left (session.Account, chapter, stage));
			foreach (int[] drop in Drops (row)) {
				ActivityCommonItemInfoRe item = new ActivityCommonItemInfoRe ();
				item.setIsResolving ((byte)drop [0]);
				item.setValue (drop [1].ToString ());
				response.getRewardList ().Add (item);
			}
			response.setNpcHero ((string)StageRow (session.Account, chapter, stage).Attribute ("npcHero") ?? string.Empty);
		}
		response.setRewardListSize (response.getRewardList ().Count);
		session.Send (ServerMessage.SERVER_QUERYCARBONDETAIL_RESP, response);
	}

	/// <summary>The stars of a stage (1-based), 0 when none are kept.</summary>
	public static int Stars (Account account, int chapter, int stage)
	{
		XElement row = account.Part ("carbon").Elements ("stars").ElementAtOrDefault (chapter - 1);
		string stars = row == null ? string.Empty : (string)row.Attribute ("currentStarsInfo");
		return stage <= stars.Length ? stars [stage - 1] - '0' : 0;
	}

	/// <summary>
	/// One sweep (type 1) or ten (type 2) of a three-star stage: each spends an attempt and the
	/// stage's stamina and gives its drops (gold coins and diamonds to the role, other items to
	/// the account's &lt;drops&gt;) and one role experience point per stamina point.
	/// </summary>
	private static void Sweep (Session session, byte[] body)
	{
		SweepReq request = GameServer.Decode<SweepReq> (body);
		int chapter = request.getDuplicateNo (), stage = request.getStepNo ();
		int runs = request.getSweepType () == 2 ? 10 : 1;
		Account account = session.Account;
		SweepResp response = new SweepResp ();
		response.setRewardList (new List<object> ());
		XElement row = Stage (chapter, stage);
		if (row == null || Stars (account, chapter, stage) < 3) {
			response.setResult (STAGE_LOCKED);
		} else if (Left (account, chapter, stage) < runs) {
			response.setResult (NO_ATTEMPTS_LEFT);
		} else if (Force (account) < runs * (int)row.Attribute ("CostForce")) {
			response.setResult (NOT_ENOUGH_FORCE);
		} else {
			Spend (account, chapter, stage, runs);
			for (int run = 0; run < runs; run++) {
				SweepRewardRe reward = new SweepRewardRe ();
				reward.setDropItemReList (new List<object> ());
				reward.setDropExp ((int)row.Attribute ("CostForce"));
				account.AddToRole ("currentExp", reward.getDropExp ());
				foreach (int[] drop in Drops (row)) {
					DropItemInfoRe item = new DropItemInfoRe ();
					item.setItemType ((byte)drop [0]);
					item.setNo (drop [1]);
					item.setNum (drop [2]);
					reward.getDropItemReList ().Add (item);
					if (drop [0] == 11) {
						reward.setDropCoin (reward.getDropCoin () + drop [2]);
					}
					AddDrop (account, drop);
				}
				reward.setDropItemListCount (reward.getDropItemReList ().Count);
				response.getRewardList ().Add (reward);
			}
			LoginHandler.PushRole (session);
			ItemHandler.Push (session, Drops (row).ConvertAll (drop => (byte)drop [0]));
			response.setResult (1);
		}
		response.setRewardListCount (response.getRewardList ().Count);
		session.Send (ServerMessage.SERVER_SWEEP_RESP, response);
	}

	/// <summary>
	/// Adds a drop to the account: gold coins (11) and diamonds (12) to the role, equipment (5),
	/// props (6) and fragments (2) to ItemHandler's lists.
	/// </summary>
	public static void AddDrop (Account account, int[] drop)
	{
		if (drop [0] == 11) {
			account.AddToRole ("coin", drop [2]);
		} else if (drop [0] == 12) {
			account.AddToRole ("gold", drop [2]);
		} else {
			string[] kind = drop [0] == ItemHandler.PROP ? new[] { "props", "prop", "propNo", "count" }
				: drop [0] == ItemHandler.EQUIP ? new[] { "equips", "equip", "equipNo", "count" }
				: new[] { "fragments", "fragment", "fragmentNo", "fragmentNum" };
			XElement part = account.Part (kind [0]);
			XElement row = part.Elements (kind [1]).FirstOrDefault (e => (int)e.Attribute (kind [2]) == drop [1]);
			if (row == null) {
				part.Add (row = new XElement (kind [1], new XAttribute (kind [2], drop [1]), new XAttribute (kind [3], 0)));
			}
			row.SetAttributeValue (kind [3], (int)row.Attribute (kind [3]) + drop [2]);
		}
	}

	/// <summary>
	/// The chapter's star hero (CarbonStarExchange table): refused when the chapter's stars are
	/// short of its cost or the hero is recruited already; else the hero joins the account.
	/// </summary>
	private static void ExchangeHero (Session session, byte[] body)
	{
		CarbonStarExchangeReq request = GameServer.Decode<CarbonStarExchangeReq> (body);
		int chapter = request.getDuplicateNo ();
		XElement item = Table (ref exchangeTable, "CarbonStarExchange").Elements ("Property")
			.Where (p => (int)p.Attribute ("No") == chapter).Elements ("ExchangeItem")
			.FirstOrDefault (e => (int)e.Attribute ("HeroNo") == request.getHeroNo ());
		XElement heroes = session.Account.Part ("heroes");
		XElement hero = heroes.Elements ("hero").FirstOrDefault (e => (int)e.Attribute ("heroNo") == request.getHeroNo ());
		int stars = 0;
		for (int stage = 1; Stage (chapter, stage) != null; stage++) {
			stars += Stars (session.Account, chapter, stage);
		}
		CarbonStarExchangeResp response = new CarbonStarExchangeResp ();
		if (item == null || stars < (int)item.Attribute ("CostStars")) {
			response.setResult (NOT_ENOUGH_STARS);
		} else if (hero != null && (int)hero.Attribute ("status") != 3) {
			response.setResult (HERO_OWNED);
		} else {
			if (hero == null) {
				hero = new XElement ("hero", new XAttribute ("heroNo", request.getHeroNo ()), new XAttribute ("seriesNo", 0));
				heroes.Add (hero);
			}
			hero.SetAttributeValue ("heroId", heroes.Elements ("hero").Max (e => (long)e.Attribute ("heroId")) + 1);
			hero.SetAttributeValue ("heroLevel", 1);
			hero.SetAttributeValue ("status", 1);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_CARBONSTAREXCHANGE_RESP, response);
	}

	/// <summary>
	/// Records a won fight, as the fight's end would: the stage's stars rise to starNum (a stage's
	/// stars never fall) and, won at the current stage, the progress moves to the next stage (or
	/// the next chapter's first after the chapter's last).
	/// </summary>
	public static void Win (Account account, int chapter, int stage, int starNum)
	{
		XElement carbon = account.Part ("carbon");
		List<XElement> rows = carbon.Elements ("stars").ToList ();
		while (rows.Count < chapter) {
			XElement added = new XElement ("stars", new XAttribute ("currentStarsInfo", ""), new XAttribute ("maxStarsInfo", ""));
			carbon.Add (added);
			rows.Add (added);
		}
		XElement row = rows [chapter - 1];
		char[] current = ((string)row.Attribute ("currentStarsInfo")).PadRight (stage, '0').ToCharArray ();
		current [stage - 1] = (char)('0' + Math.Max (current [stage - 1] - '0', starNum));
		row.SetAttributeValue ("currentStarsInfo", new string (current));
		row.SetAttributeValue ("maxStarsInfo", ((string)row.Attribute ("maxStarsInfo")).PadRight (current.Length, '3'));
		if (chapter == (int)carbon.Attribute ("carbonIndex") && stage == (int)carbon.Attribute ("subCarbonIndex")) {
			bool last = Stage (chapter, stage + 1) == null;
			carbon.SetAttributeValue ("carbonIndex", last ? chapter + 1 : chapter);
			carbon.SetAttributeValue ("subCarbonIndex", last ? 1 : stage + 1);
		}
	}
}
