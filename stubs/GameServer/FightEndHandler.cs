// Stand-in of the game's server: the end of the running fight (FightHandler's <fight>). The fight end
// (45059) of a won stage gives its stars (three, less one for each fallen hero of fightHeroInfo
// "heroId_hp_mp,", at least one), the stage's drops (CampaignHandler) and a role experience point
// per stamina point of the stage; each maxExp (level x 100) of experience is a level, pushed as the
// level-up. An endless fight's end is InfiniteHandler's; a tower fight's keeps its heroes' HP
// (TowerHandler). The revive offer (45073) costs the account's <revive cost cards> cost diamonds
// (20 when unset) times the revives of the fight so far plus one; a revive (45075) spends it (no 1)
// or a revive card (no 2). A quit (45081) ends the fight unpaid.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

public static class FightEndHandler
{
	public const int ReviveCost = 20;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_ENDFIGHT_REQ] = End;
		server.Handlers [ServerMessage.SERVER_RBORNQUERY_REQ] = QueryRevive;
		server.Handlers [ServerMessage.SERVER_REBORN_REQ] = Revive;
		server.Handlers [ServerMessage.SERVER_QUITFIGHT_REQ] = Quit;
	}

	private static void End (Session session, byte[] body)
	{
		SendFightEndReq request = GameServer.Decode<SendFightEndReq> (body);
		Account account = session.Account;
		XElement fight = FightHandler.Running (account, 0);
		SendFightEndResp response = new SendFightEndResp ();
		response.setDropItemReList (new List<object> ());
		response.setCurrentFightStar (-1);
		if (fight == null) {
			response.setResult (InfiniteHandler.NO_FIGHT);
			session.Send (ServerMessage.SERVER_ENDFIGHT_RESP, response);
			return;
		}
		fight.Remove ();
		int type = (int)fight.Attribute ("fightType");
		int chapter = (int)fight.Attribute ("duplicateNo"), stage = (int)fight.Attribute ("stepNo");
		response.setResult (1);
		response.setFightType (type);
		response.setFightResult (request.getFightResult ());
		int level = account.RoleValue ("level");
		response.setRoleLevelBeforeFight (level);
		response.setRoleExpPercentBeforeFight ((float)account.RoleValue ("currentExp") / account.RoleValue ("maxExp"));
		if (type == 1) {
			XElement row = CampaignHandler.Stage (chapter, stage);
			if (request.getFightResult () == 1) {
				int fallen = 0;
				foreach (string hero in request.getFightHeroInfo ().Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
					fallen += float.Parse (hero.Split ('_') [1], System.Globalization.CultureInfo.InvariantCulture) <= 0 ? 1 : 0;
				}
				response.setCurrentFightStar (Math.Max (1, 3 - fallen));
				CampaignHandler.Win (account, chapter, stage, response.getCurrentFightStar ());
				response.setDropExp ((int)row.Attribute ("CostForce"));
				foreach (string drop in ((string)row.Attribute ("DropItemNo")).Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
					int[] item = Array.ConvertAll (drop.Split (','), int.Parse);
					DropItemInfoRe re = new DropItemInfoRe ();
					re.setItemType ((byte)item [0]);
					re.setNo (item [1]);
					re.setNum (item [2]);
					response.getDropItemReList ().Add (re);
					response.setDropCoin (response.getDropCoin () + (item [0] == 11 ? item [2] : 0));
					CampaignHandler.AddDrop (account, item);
				}
			}
			response.setHistoryMaxFightStar (CampaignHandler.Stars (account, chapter, stage));
			response.setFightAgainStatus (Status (account, chapter, stage));
			bool last = CampaignHandler.Stage (chapter, stage + 1) == null;
			response.setFightNextStatus (Status (account, last ? chapter + 1 : chapter, last ? 1 : stage + 1));
		} else if (type == 2) {
			InfiniteHandler.End (account, session.Server.World, request, response);
		} else if (type == 3) {
			TowerHandler.KeepHp (account, request.getFightHeroInfo ());
			if (request.getFightResult () == 1) {
				TowerHandler.Pass (account);
			}
		}
		response.setDropItemListCount (response.getDropItemReList ().Count);
		account.AddToRole ("currentExp", response.getDropExp ());
		int exp = account.RoleValue ("currentExp");
		while (exp >= level * 100) {
			exp -= level * 100;
			level++;
		}
		account.Role.SetAttributeValue ("currentExp", exp);
		account.Role.SetAttributeValue ("maxExp", level * 100);
		if (level > response.getRoleLevelBeforeFight ()) {
			response.setUpgradeFlag (1);
			RoleHandler.LevelUp (session.Server, account, level);
		}
		response.setRoleLevelAfterFight (level);
		response.setRoleExpPercentAfterFight ((float)exp / (level * 100));
		LoginHandler.PushRole (session);
		session.Send (ServerMessage.SERVER_ENDFIGHT_RESP, response);
	}

	/// <summary>1 when the stage can be fought now, else why not.</summary>
	static int Status (Account account, int chapter, int stage)
	{
		XElement row = CampaignHandler.Stage (chapter, stage);
		if (row == null || !CampaignHandler.Reached (account, chapter, stage)) {
			return CampaignHandler.STAGE_LOCKED;
		}
		if (CampaignHandler.Left (account, chapter, stage) <= 0) {
			return FightHandler.NO_FIGHTS_LEFT;
		}
		return CampaignHandler.Force (account) < (int)row.Attribute ("CostForce") ? FightHandler.NOT_ENOUGH_FORCE : 1;
	}

	/// <summary>The next revive's price in diamonds.</summary>
	static int Cost (Account account, XElement fight)
	{
		int cost = (int?)account.Part ("revive").Attribute ("cost") ?? ReviveCost;
		return cost * ((int)fight.Attribute ("revives") + 1);
	}

	private static void QueryRevive (Session session, byte[] body)
	{
		XElement fight = FightHandler.Running (session.Account, 0);
		QueryReviveResp response = new QueryReviveResp ();
		response.setResult (fight == null ? InfiniteHandler.NO_FIGHT : 1);
		if (fight != null) {
			response.setReviveCoin (Cost (session.Account, fight));
			response.setReviveCardNum ((int?)session.Account.Part ("revive").Attribute ("cards") ?? 0);
		}
		session.Send (ServerMessage.SERVER_RBORNQUERY_RESP, response);
	}

	private static void Revive (Session session, byte[] body)
	{
		int no = GameServer.Decode<RoleReviveReq> (body).getNo ();
		Account account = session.Account;
		XElement fight = FightHandler.Running (account, 0);
		XElement revive = account.Part ("revive");
		RoleReviveResp response = new RoleReviveResp ();
		if (fight == null) {
			response.setResult (InfiniteHandler.NO_FIGHT);
		} else if (no == 2) {
			int cards = (int?)revive.Attribute ("cards") ?? 0;
			response.setResult (cards > 0 ? 1 : InfiniteHandler.NO_ITEM);
			if (cards > 0) {
				revive.SetAttributeValue ("cards", cards - 1);
			}
		} else if (account.RoleValue ("gold") < Cost (account, fight)) {
			response.setResult (ShopHandler.NOT_ENOUGH_GOLD);
		} else {
			account.AddToRole ("gold", -Cost (account, fight));
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		if (response.getResult () == 1) {
			fight.SetAttributeValue ("revives", (int)fight.Attribute ("revives") + 1);
		}
		session.Send (ServerMessage.SERVER_REBORN_RESP, response);
	}

	private static void Quit (Session session, byte[] body)
	{
		XElement fight = FightHandler.Running (session.Account, 0);
		QuitFightResp response = new QuitFightResp ();
		response.setResult (fight == null ? InfiniteHandler.NO_FIGHT : 1);
		if (fight != null) {
			fight.Remove ();
		}
		session.Send (ServerMessage.SERVER_QUITFIGHT_REP, response);
	}
}
