// Stand-in of the game's server: the shop. The treasure draw's boxes are the account's <lottery>
// element (<box lotteryNo> rows, each with <button> rows named as QueryLotteryButtonInfoRe's
// fields); the diamond-to-gold exchange is <exchange currentTimes maxTimes costGold produceCoin
// date>: the n-th exchange of the day costs n times costGold diamonds (the role's gold) and gives
// produceCoin gold coins (its coin); date is the day currentTimes counts (none: today).
// Stamina is <force force upperLimit regainTime buyTimes buyDate> (as RoleHandler's level-up
// keeps it): the stamina, its cap, when the last point came (UTC, round-trip format; none: now)
// and the purchases done on buyDate. Below the cap a point comes every RegainPeriod seconds (half
// that while operating activity 8 runs, as the client counts it); the n-th purchase of the day
// costs n times buyCost diamonds and gives buyForce stamina, past the cap too, maxBuyTimes a day
// (attributes of <force> too; by default 50, 60 and 3). Whatever changes the role pushes it before
// the reply.
// A draw (LotteryReq) picks its prizes by the server's own random choice among the box's <prize>
// rows (isResolving, value, num: each kind as Give adds it): each is added to the account (a held
// hero drawn again is sent as its fragments, kind 2 "heroNo_fragmentNo"), and the cost is spent: the button's cost in
// gold coins (costType 2) or diamonds (3), or, for a single free draw, one of its leftFreeTimes,
// after which the next free draw waits freeCD seconds (freeAt, UTC; leftFreeCDTime counts to it).
// Too few coins or diamonds, or no free draw due, is refused. The mysterious shop is <mystery
// mysteryNo>: <goods> rows named as InfiniteItemInfoRe's fields (a prop of the Props table, its
// amount, price and costType: 1 gold coins, else diamonds); buying one spends its price and adds
// the amount to the account's <props> (<prop propNo count>).
using System;
using System.Globalization;
using System.Xml.Linq;

public static class ShopHandler
{
	/// <summary>Seconds a stamina point takes: the client's Settings "SpilitRegainPeriod".</summary>
	public const int RegainPeriod = 360;
	/// <summary>"Not enough diamonds." (ProtocolReslt.BongLess_GOLD) in the ErrorCode table.</summary>
	public const int NOT_ENOUGH_GOLD = 71017;
	/// <summary>"No exchanges left today." in the ErrorCode table; the client refuses first.</summary>
	public const int NO_EXCHANGE_LEFT = 75136;
	/// <summary>"No stamina purchases left today." in the ErrorCode table (text key 3-1-70230).</summary>
	public const int NO_SPIRIT_BUY_LEFT = 70230;
	/// <summary>The stamina purchase's price (times the purchase's number that day), its stamina and purchases a day, unless the account's &lt;force&gt; says otherwise.</summary>
	public const int BuyCost = 50;
	public const int BuyForce = 60;
	public const int MaxBuyTimes = 3;
	/// <summary>"Not enough gold coins." in the ErrorCode table.</summary>
	public const int NOT_ENOUGH_COIN = 70501;
	/// <summary>"No free draw now." in the ErrorCode table.</summary>
	public const int NO_FREE_DRAW = 70502;
	/// <summary>"This is not on sale." in the ErrorCode table.</summary>
	public const int NOT_ON_SALE = 70503;
	/// <summary>The server's own random choice of prizes.</summary>
	public static readonly Random Chance = new Random ();

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_LOTTERYINFO_REQ] = QueryLottery;
		server.Handlers [ServerMessage.SERVER_EXCHANGEGOLDLEFTTIME_REQ] = QueryExchange;
		server.Handlers [ServerMessage.SERVER_EXCHANGEGOLD_REQ] = ExchangeGold;
		server.Handlers [ServerMessage.SERVER_QUERYSPIRIT_REQ] = QuerySpirit;
		server.Handlers [ServerMessage.SERVER_QUERYBUYSPIRIT_REQ] = QuerySpiritCost;
		server.Handlers [ServerMessage.SERVER_BUYSPIRIT_REQ] = BuySpirit;
		server.Handlers [ServerMessage.SERVER_LOTTERYPLAY_REQ] = Draw;
		server.Handlers [ServerMessage.SERVER_QUERYMYSTERY_REQ] = QueryMystery;
		server.Handlers [ServerMessage.SERVER_BUYMYSTERY_REQ] = BuyMystery;
	}

	/// <summary>Milliseconds to the button's next free draw (its freeAt), else as the world says.</summary>
	private static long FreeCountdown (XElement button)
	{
		string at = (string)button.Attribute ("freeAt");
		if (at == null) {
			return (long?)button.Attribute ("leftFreeCDTime") ?? 0;
		}
		double left = (DateTime.Parse (at, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime () - DateTime.UtcNow).TotalMilliseconds;
		return Math.Max (0, (long)left);
	}

	private static void Draw (Session session, byte[] body)
	{
		LotteryReq request = GameServer.Decode<LotteryReq> (body);
		LotteryResp response = new LotteryResp ();
		response.setLotteryList (new System.Collections.Generic.List<object> ());
		XElement box = null, button = null;
		foreach (XElement row in session.Account.Part ("lottery").Elements ("box")) {
			if ((int)row.Attribute ("lotteryNo") == request.getLotteryType ()) {
				box = row;
			}
		}
		if (box != null) {
			foreach (XElement row in box.Elements ("button")) {
				if ((int)row.Attribute ("times") == request.getTimes ()) {
					button = row;
				}
			}
		}
		bool free = request.getIsFree () == 1 && request.getTimes () == 1;
		int cost = button == null ? 0 : (int)button.Attribute ("cost");
		string money = button != null && (int)button.Attribute ("costType") == 2 ? "coin" : "gold";
		if (button == null) {
			response.setResult (NO_FREE_DRAW);
		} else if (free && (Int (button, "leftFreeTimes", 0) <= 0 || FreeCountdown (button) > 0)) {
			response.setResult (NO_FREE_DRAW);
		} else if (!free && (long)session.Account.Role.Attribute (money) < cost) {
			response.setResult (money == "coin" ? NOT_ENOUGH_COIN : NOT_ENOUGH_GOLD);
		} else {
			if (free) {
				button.SetAttributeValue ("leftFreeTimes", Int (button, "leftFreeTimes", 0) - 1);
				button.SetAttributeValue ("freeAt", DateTime.UtcNow.AddSeconds (Int (button, "freeCD", 0)).ToString ("o", CultureInfo.InvariantCulture));
			} else {
				session.Account.AddToRole (money, -cost);
			}
			System.Collections.Generic.List<XElement> prizes = new System.Collections.Generic.List<XElement> (box.Elements ("prize"));
			System.Collections.Generic.List<byte> types = new System.Collections.Generic.List<byte> ();
			for (int i = 0; i < request.getTimes (); i++) {
				XElement prize = prizes [Chance.Next (prizes.Count)];
				int resolved = Give (session.Account, (int)prize.Attribute ("isResolving"), (string)prize.Attribute ("value"), (int)prize.Attribute ("num"));
				types.Add ((byte)(int)prize.Attribute ("isResolving"));
				ActivityCommonItemInfoRe item = World.Message<ActivityCommonItemInfoRe> (prize);
				item.setIsExist ((byte)(resolved > 0 ? resolved : (int)prize.Attribute ("num")));
				if (resolved > 0) {
					// A held hero drawn again comes as its fragments: kind 2, "heroNo_fragmentNo".
					item.setIsResolving (2);
					item.setValue (item.getValue () + "_" + Tables.Row ("Hero", item.getValue ()).Attribute ("FragmentUpdatePatchNo").Value);
				}
				response.getLotteryList ().Add (item);
			}
			ItemHandler.Push (session, types);
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		response.setLotteryListSize (response.getLotteryList ().Count);
		session.Send (ServerMessage.SERVER_LOTTERYPLAY_RESP, response);
	}

	/// <summary>
	/// Adds a prize, drop, login reward or attachment to the account: 11 gold coins, 12 diamonds,
	/// 13 stamina (past the cap too), 15 the role's experience (currentExp), 16 its dragon scales
	/// (dragonScale) and 18 its badges (badge), as their texts name them; 2 fragments, 5 equipment
	/// and 6 props (CampaignHandler.AddDrop); 1 a hero: one not held joins at level 1, a held one
	/// turns into the fragments it is made of (its Hero FragmentNum of FragmentUpdatePatchNo),
	/// whose number is returned (else 0).
	/// </summary>
	public static int Give (Account account, int type, string value, int num)
	{
		if (type == 11) {
			account.AddToRole ("coin", num);
		} else if (type == 12) {
			account.AddToRole ("gold", num);
		} else if (type == 13) {
			XElement force = Stamina (account, DateTime.UtcNow);
			force.SetAttributeValue ("force", (int)force.Attribute ("force") + num);
		} else if (type == 15 || type == 16 || type == 18) {
			string name = type == 15 ? "currentExp" : type == 16 ? "dragonScale" : "badge";
			account.Role.SetAttributeValue (name, ((long?)account.Role.Attribute (name) ?? 0) + num);
		} else if (type == 2 || type == 5 || type == 6) {
			CampaignHandler.AddDrop (account, new[] { type, int.Parse (value), num });
		} else if (type == 1) {
			XElement row = Tables.Row ("Hero", value);
			XElement heroes = account.Part ("heroes");
			XElement hero = System.Linq.Enumerable.FirstOrDefault (heroes.Elements ("hero"), h => (string)h.Attribute ("heroNo") == value);
			if (hero != null && (int)hero.Attribute ("status") != 3) {
				int fragments = (int)row.Attribute ("FragmentNum");
				CampaignHandler.AddDrop (account, new[] { 2, (int)row.Attribute ("FragmentUpdatePatchNo"), fragments });
				return fragments;
			}
			if (hero == null) {
				heroes.Add (hero = new XElement ("hero", new XAttribute ("heroNo", value), new XAttribute ("seriesNo", value), new XAttribute ("soldierNo", (string)row.Attribute ("SoldierNo"))));
			}
			hero.SetAttributeValue ("heroId", System.Linq.Enumerable.Max (heroes.Elements ("hero"), h => (long?)h.Attribute ("heroId") ?? 0) + 1);
			hero.SetAttributeValue ("heroLevel", 1);
			hero.SetAttributeValue ("status", 1);
			hero.SetAttributeValue ("equips", ",,");
		}
		return 0;
	}

	private static void QueryMystery (Session session, byte[] body)
	{
		XElement mystery = session.Account.Part ("mystery");
		QueryInfiniteItemResp response = World.Message<QueryInfiniteItemResp> (mystery);
		response.setResult (1);
		response.setInfiniteItemList (World.Messages<InfiniteItemInfoRe> (mystery, "goods"));
		response.setInfiniteItemListCount (response.getInfiniteItemList ().Count);
		session.Send (ServerMessage.SERVER_QUERYMYSTERY_RESP, response);
	}

	private static void BuyMystery (Session session, byte[] body)
	{
		int no = GameServer.Decode<BuyMysteryReq> (body).getNo ();
		BuyItemResp response = new BuyItemResp ();
		response.setResult (NOT_ON_SALE);
		foreach (XElement goods in session.Account.Part ("mystery").Elements ("goods")) {
			if ((int)goods.Attribute ("no") != no) {
				continue;
			}
			string money = (int)goods.Attribute ("costType") == 1 ? "coin" : "gold";
			int price = (int)goods.Attribute ("price");
			if ((long)session.Account.Role.Attribute (money) < price) {
				response.setResult (money == "coin" ? NOT_ENOUGH_COIN : NOT_ENOUGH_GOLD);
			} else {
				session.Account.AddToRole (money, -price);
				Give (session.Account, 6, no.ToString (), (int)goods.Attribute ("num"));
				ItemHandler.SendProps (session);
				LoginHandler.PushRole (session);
				response.setResult (1);
			}
		}
		session.Send (ServerMessage.SERVER_BUYMYSTERY_RESP, response);
	}

	private static void QueryLottery (Session session, byte[] body)
	{
		QueryLotteryInfoResp response = new QueryLotteryInfoResp ();
		response.setResult (1);
		response.setLotteryInfoList (new System.Collections.Generic.List<object> ());
		foreach (XElement box in session.Account.Part ("lottery").Elements ("box")) {
			QueryLotteryInfoRe info = World.Message<QueryLotteryInfoRe> (box);
			info.setButtonList (new System.Collections.Generic.List<object> ());
			foreach (XElement row in box.Elements ("button")) {
				QueryLotteryButtonInfoRe button = World.Message<QueryLotteryButtonInfoRe> (row);
				button.setLeftFreeCDTime (FreeCountdown (row));
				info.getButtonList ().Add (button);
			}
			info.setButtonListSize (info.getButtonList ().Count);
			response.getLotteryInfoList ().Add (info);
		}
		response.setLotteryInfoListSize (response.getLotteryInfoList ().Count);
		session.Send (ServerMessage.SERVER_LOTTERYINFO_RESP, response);
	}

	private static void QueryExchange (Session session, byte[] body)
	{
		session.Send (ServerMessage.SERVER_EXCHANGEGOLDLEFTTIME_RESP, Exchange (session.Account));
	}

	/// <summary>
	/// The exchanges done and allowed today, and the cost (while one is left) and yield of the next
	/// one; an account without its row has none.
	/// </summary>
	public static QueryParseGolds2CoinsResp Exchange (Account account)
	{
		XElement exchange = OfToday (account.Part ("exchange"), "date", "currentTimes");
		QueryParseGolds2CoinsResp response = World.Message<QueryParseGolds2CoinsResp> (exchange);
		response.setResult (1);
		int times = response.getCurrentTimes ();
		response.setCostGoldNum (times < response.getMaxTimes () ? Int (exchange, "costGold", 0) * (times + 1) : 0);
		response.setProduceCoinNum (Int (exchange, "produceCoin", 0));
		return response;
	}

	/// <summary>
	/// The element with its count of the day (timesName) cleared when its date (dateName) is an
	/// earlier day; an element without a date counts for today.
	/// </summary>
	private static XElement OfToday (XElement element, string dateName, string timesName)
	{
		string date = (string)element.Attribute (dateName);
		if (date != null && date != ActivityHandler.Today) {
			element.SetAttributeValue (timesName, 0);
		}
		element.SetAttributeValue (dateName, ActivityHandler.Today);
		return element;
	}

	/// <summary>The next exchange of the day: none left, too few diamonds, or diamonds to gold coins.</summary>
	private static void ExchangeGold (Session session, byte[] body)
	{
		QueryParseGolds2CoinsResp exchange = Exchange (session.Account);
		ParseGolds2CoinsResp response = new ParseGolds2CoinsResp ();
		if (exchange.getCurrentTimes () >= exchange.getMaxTimes ()) {
			response.setResult (NO_EXCHANGE_LEFT);
		} else if (session.Account.RoleValue ("gold") < exchange.getCostGoldNum ()) {
			response.setResult (NOT_ENOUGH_GOLD);
		} else {
			session.Account.AddToRole ("gold", -exchange.getCostGoldNum ());
			session.Account.AddToRole ("coin", exchange.getProduceCoinNum ());
			session.Account.Part ("exchange").SetAttributeValue ("currentTimes", exchange.getCurrentTimes () + 1);
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_EXCHANGEGOLD_RESP, response);
	}

	/// <summary>
	/// The account's stamina as of now: the points come since the last one added (the time of the
	/// last kept, so the countdown goes on), and at or above the cap the clock held at now.
	/// Also clears the purchases of an earlier day.
	/// </summary>
	internal static XElement Stamina (Account account, DateTime now)
	{
		XElement stamina = OfToday (account.Part ("force"), "buyDate", "buyTimes");
		int force = Int (stamina, "force", 0);
		int upperLimit = Int (stamina, "upperLimit", 0);
		string regain = (string)stamina.Attribute ("regainTime");
		DateTime last = regain == null ? now : DateTime.Parse (regain, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime ();
		if (force < upperLimit) {
			int period = Period (account);
			int points = (int)Math.Floor ((now - last).TotalSeconds / period);
			if (points > 0) {
				force = Math.Min (upperLimit, force + points);
				last = last.AddSeconds ((double)points * period);
			}
		}
		if (force >= upperLimit) {
			last = now;
		}
		stamina.SetAttributeValue ("force", force);
		stamina.SetAttributeValue ("upperLimit", upperLimit);
		stamina.SetAttributeValue ("buyTimes", Int (stamina, "buyTimes", 0));
		stamina.SetAttributeValue ("regainTime", last.ToString ("o", CultureInfo.InvariantCulture));
		return stamina;
	}

	private static int Int (XElement element, string name, int otherwise)
	{
		return (int?)element.Attribute (name) ?? otherwise;
	}

	/// <summary>Seconds a point takes for this account: halved while operating activity 8 runs.</summary>
	private static int Period (Account account)
	{
		string types = (string)account.Part ("activities").Attribute ("types") ?? string.Empty;
		return Array.IndexOf (types.Split (';'), "8") >= 0 ? RegainPeriod / 2 : RegainPeriod;
	}

	/// <summary>Stamina, its cap, and the milliseconds to the next point (0 at or above the cap).</summary>
	private static void QuerySpirit (Session session, byte[] body)
	{
		DateTime now = DateTime.UtcNow;
		XElement stamina = Stamina (session.Account, now);
		QueryForceResp response = World.Message<QueryForceResp> (stamina);
		response.setCountDownTime (0);
		if (response.getForce () < response.getUpperLimit ()) {
			DateTime last = DateTime.Parse ((string)stamina.Attribute ("regainTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime ();
			response.setCountDownTime ((long)(last.AddSeconds (Period (session.Account)) - now).TotalMilliseconds);
		}
		session.Send (ServerMessage.SERVER_QUERYSPIRIT_RESP, response);
	}

	/// <summary>The price of the next purchase, the stamina it gives and the purchases left today (none left: price 0).</summary>
	private static void QuerySpiritCost (Session session, byte[] body)
	{
		XElement stamina = Stamina (session.Account, DateTime.UtcNow);
		int bought = (int)stamina.Attribute ("buyTimes");
		int left = Int (stamina, "maxBuyTimes", MaxBuyTimes) - bought;
		QueryAddForceResp response = new QueryAddForceResp ();
		response.setResult (1);
		response.setLeftBuyForceTimes (Math.Max (0, left));
		if (left > 0) {
			response.setCostCoin (Int (stamina, "buyCost", BuyCost) * (bought + 1));
			response.setForcePoint (Int (stamina, "buyForce", BuyForce));
		}
		session.Send (ServerMessage.SERVER_QUERYBUYSPIRIT_RESP, response);
	}

	/// <summary>The next purchase of the day: none left, too few diamonds, or diamonds to stamina.</summary>
	private static void BuySpirit (Session session, byte[] body)
	{
		DateTime now = DateTime.UtcNow;
		XElement stamina = Stamina (session.Account, now);
		int bought = (int)stamina.Attribute ("buyTimes");
		int cost = Int (stamina, "buyCost", BuyCost) * (bought + 1);
		AddForceResp response = new AddForceResp ();
		if (bought >= Int (stamina, "maxBuyTimes", MaxBuyTimes)) {
			response.setResult (NO_SPIRIT_BUY_LEFT);
		} else if (session.Account.RoleValue ("gold") < cost) {
			response.setResult (NOT_ENOUGH_GOLD);
		} else {
			session.Account.AddToRole ("gold", -cost);
			int force = (int)stamina.Attribute ("force") + Int (stamina, "buyForce", BuyForce);
			stamina.SetAttributeValue ("force", force);
			stamina.SetAttributeValue ("buyTimes", bought + 1);
			if (force >= (int)stamina.Attribute ("upperLimit")) {
				stamina.SetAttributeValue ("regainTime", now.ToString ("o", CultureInfo.InvariantCulture));
			}
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_BUYSPIRIT_RESP, response);
	}
}
