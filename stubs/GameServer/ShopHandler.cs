// Stand-in of the game's server: the shop. The treasure draw's boxes are the account's <lottery>
// element (<box lotteryNo> rows, each with <button> rows named as QueryLotteryButtonInfoRe's
// fields); the diamond-to-gold exchange is <exchange currentTimes maxTimes costGold produceCoin>:
// the n-th exchange of the day costs n times costGold diamonds and gives produceCoin gold coins.
public static class ShopHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_LOTTERYINFO_REQ] = QueryLottery;
		server.Handlers [ServerMessage.SERVER_EXCHANGEGOLDLEFTTIME_REQ] = QueryExchange;
	}

	private static void QueryLottery (Session session, byte[] body)
	{
		QueryLotteryInfoResp response = new QueryLotteryInfoResp ();
		response.setResult (1);
		response.setLotteryInfoList (new System.Collections.Generic.List<object> ());
		foreach (System.Xml.Linq.XElement box in session.Account.Part ("lottery").Elements ("box")) {
			QueryLotteryInfoRe info = World.Message<QueryLotteryInfoRe> (box);
			info.setButtonList (World.Messages<QueryLotteryButtonInfoRe> (box, "button"));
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

	/// <summary>The exchanges done and allowed today, and the cost and yield of the next one.</summary>
	public static QueryParseGolds2CoinsResp Exchange (Account account)
	{
		System.Xml.Linq.XElement exchange = account.Part ("exchange");
		QueryParseGolds2CoinsResp response = World.Message<QueryParseGolds2CoinsResp> (exchange);
		response.setResult (1);
		response.setCostGoldNum ((int)exchange.Attribute ("costGold") * (response.getCurrentTimes () + 1));
		response.setProduceCoinNum ((int)exchange.Attribute ("produceCoin"));
		return response;
	}
}
