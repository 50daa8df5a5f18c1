// Stand-in of the game's server: the campaign. Progress (QueryCarbonResp's fields) and the stars of
// each chapter (<stars> rows named as CarbonStarsItemRe's fields, a digit a stage) are the account's
// <carbon> element; the trial tower's progress (QueryDragonProgressResp's fields) is <dragon>.
public static class CampaignHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYCARBON_REQ] = QueryProgress;
		server.Handlers [ServerMessage.SERVER_CARBONSTARS_REQ] = QueryStars;
		server.Handlers [ServerMessage.SERVER_DRAGONPROGESS_REQ] = QueryDragon;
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
}
