// Stand-in of the game's server: the heroes and what they command. The queries of the main city's
// data burst answer from the account's <heroes>, <troops>, <monsters> and <stuff> elements, each
// child a row named as the fields of its message (QueryHeroInfoRe, QuerySoldierRe,
// MonsterStockInfoRe, StuffInfoRe).
public static class HeroHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYHEROINFO_REQ] = QueryHeroes;
		server.Handlers [ServerMessage.SERVER_QUERYSOLDIER_REQ] = QueryTroops;
		server.Handlers [ServerMessage.SERVER_QUERYMONSTER_REQ] = QueryMonsters;
		server.Handlers [ServerMessage.SERVER_QUERYSTUFF_REQ] = QueryStuff;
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
