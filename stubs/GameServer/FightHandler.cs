// Stand-in of the game's server: the start of a campaign fight (45057 StartFightReq, fight type 1).
// The stage must be reached (CampaignHandler's progress), have an attempt left today and the
// account the stage's stamina; the fight spends both and is answered with its id, the waves being
// the stage's EnemyXml that the client reads itself. A tower fight (type 3) is TowerHandler's;
// other fight types are refused for now.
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
		if (request.getFightType () != 1 || row == null || !CampaignHandler.Reached (account, chapter, stage)) {
			response.setResult (CampaignHandler.STAGE_LOCKED);
		} else if (CampaignHandler.Left (account, chapter, stage) <= 0) {
			response.setResult (NO_FIGHTS_LEFT);
		} else if (CampaignHandler.Force (account) < (int)row.Attribute ("CostForce")) {
			response.setResult (NOT_ENOUGH_FORCE);
		} else {
			CampaignHandler.Spend (account, chapter, stage, 1);
			response.setFightId ("F" + (++lastFightId));
			response.setResult (1);
		}
		session.Send (45058, response);
	}
}
