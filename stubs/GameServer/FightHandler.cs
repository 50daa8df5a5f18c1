// Stand-in of the game's server: the start of a campaign fight (45057 StartFightReq, fight type 1).
// The stage must be reached (CampaignHandler's progress), have an attempt left today and the
// account the stage's stamina; the fight spends both and is answered with its id, the waves being
// the stage's EnemyXml that the client reads itself. An endless fight (type 2) is InfiniteHandler's,
// a tower fight (type 3) TowerHandler's. The running fight is the account's <fight fightId
// fightType duplicateNo stepNo revives>, until its end or quit (FightEndHandler). Other fight
// types are refused for now.
using System.Collections.Generic;
using System.Xml.Linq;

public static class FightHandler
{
	/// <summary>"No fights left today." (the client shows its text 4-45-4).</summary>
	public const int NO_FIGHTS_LEFT = 71036;
	/// <summary>"Not enough stamina to fight." (the client offers to buy stamina).</summary>
	public const int NOT_ENOUGH_FORCE = 71015;

	private static int lastFightId;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_STARTFIGHT_REQ] = StartFight;
	}

	private static void StartFight (Session session, byte[] body)
	{
		StartFightReq request = GameServer.Decode<StartFightReq> (body);
		if (request.getFightType () == 3) {
			TowerHandler.StartFight (session, request);
			return;
		}
		int chapter = request.getDuplicateNo (), stage = request.getStepNo ();
		Account account = session.Account;
		XElement row = CampaignHandler.Stage (chapter, stage);
		StartFightResp response = new StartFightResp ();
		response.setFightType (request.getFightType ());
		response.setFightId (string.Empty);
		response.setSideRoleName (string.Empty);
		response.setRolePic (string.Empty);
		response.setEnemyInfoList (new List<object> ());
		if (request.getFightType () == 2) {
			response.setResult (InfiniteHandler.Start (session, response));
		} else if (request.getFightType () != 1 || row == null || !CampaignHandler.Reached (account, chapter, stage)) {
			response.setResult (CampaignHandler.STAGE_LOCKED);
		} else if (CampaignHandler.Left (account, chapter, stage) <= 0) {
			response.setResult (NO_FIGHTS_LEFT);
		} else if (CampaignHandler.Force (account) < (int)row.Attribute ("CostForce")) {
			response.setResult (NOT_ENOUGH_FORCE);
		} else {
			CampaignHandler.Spend (account, chapter, stage, 1);
			response.setResult (1);
		}
		if (response.getResult () == 1) {
			response.setFightId ("F" + (++lastFightId));
			account.Element.SetElementValue ("fight", null);
			account.Part ("fight").Add (new XAttribute ("fightId", response.getFightId ()), new XAttribute ("fightType", request.getFightType ()),
				new XAttribute ("duplicateNo", chapter), new XAttribute ("stepNo", stage), new XAttribute ("revives", 0));
		}
		response.setEnemyInfoListCount (response.getEnemyInfoList ().Count);
		session.Send (ServerMessage.SERVER_STARTFIGHT_RESP, response);
	}

	/// <summary>The account's running fight (of that type, unless 0), or null.</summary>
	public static XElement Running (Account account, int type)
	{
		XElement fight = account.Element.Element ("fight");
		return fight != null && (type == 0 || (int)fight.Attribute ("fightType") == type) ? fight : null;
	}
}
