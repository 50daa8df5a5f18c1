// Stand-in of the game's server: the trial tower. The account's <dragon dragonLevel dragonIndex
// flowIndex leftTimes> (QueryDragonProgressResp's fields, answered by CampaignHandler) holds the
// floors passed. The next floor is dragonIndex + 1: an odd floor is fought (45057, fight type 3,
// answered here for FightHandler; a won tower fight passes it), an even floor is claimed (42499)
// for the DropMoney coins of the DragonFight table. A tower fight's end leaves each hero out with
// the HP it ended with (the hero's hp, its own kept aside as fullHp). A reset (42501) spends one of
// leftTimes, gives the heroes their HP back and starts again at floor 1; the progress (42498) is
// pushed before its answer, as the client reads the floors and resets left from it.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class TowerHandler
{
	/// <summary>"No tower resets left today."</summary>
	public const int NO_RESETS_LEFT = 70812;
	/// <summary>"This floor is not open yet."</summary>
	public const int FLOOR_LOCKED = 70813;
	/// <summary>The tower's floors.</summary>
	public const int FLOORS = 16;

	private static int lastFightId;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_DRAGONDROP_REQ] = ClaimDrop;
		server.Handlers [ServerMessage.SERVER_DRAGONRESET_REQ] = Reset;
	}

	/// <summary>The floor the account fights or claims next.</summary>
	public static int NextFloor (Account account)
	{
		return (int)account.Part ("dragon").Attribute ("dragonIndex") + 1;
	}

	/// <summary>The StageData row of that floor in the account's tower level.</summary>
	private static XElement Floor (Account account, int floor)
	{
		int level = (int)account.Part ("dragon").Attribute ("dragonLevel");
		return Tables.Row ("DragonFight", level).Elements ("StageData").FirstOrDefault (row => (int)row.Attribute ("No") == floor);
	}

	/// <summary>Passes the next floor.</summary>
	public static void Pass (Account account)
	{
		account.Part ("dragon").SetAttributeValue ("dragonIndex", NextFloor (account));
	}

	/// <summary>Keeps the HP of each hero of a tower fight's end ("heroId_hp_mp," a hero) as its hp.</summary>
	public static void KeepHp (Account account, string heroes)
	{
		foreach (string hero in heroes.Split (new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] values = hero.Split ('_');
			foreach (XElement row in account.Part ("heroes").Elements ("hero").Where (h => (string)h.Attribute ("heroId") == values [0])) {
				if (row.Attribute ("fullHp") == null) {
					row.SetAttributeValue ("fullHp", (string)row.Attribute ("hp"));
				}
				row.SetAttributeValue ("hp", values [1]);
			}
		}
	}

	/// <summary>Starts the fight of the next floor (a fight floor), answering 45058 as FightHandler does.</summary>
	public static void StartFight (Session session, StartFightReq request)
	{
		Account account = session.Account;
		int floor = NextFloor (account);
		StartFightResp response = new StartFightResp ();
		response.setFightType (3);
		response.setFightId (string.Empty);
		response.setSideRoleName (string.Empty);
		response.setRolePic (string.Empty);
		response.setEnemyInfoList (new List<object> ());
		if (request.getStepNo () != floor || floor > FLOORS || floor % 2 == 0) {
			response.setResult (FLOOR_LOCKED);
		} else {
			response.setFightId ("T" + (++lastFightId));
			response.setResult (1);
			// The running fight, as FightHandler keeps it, for its end (FightEndHandler) or quit.
			account.Element.SetElementValue ("fight", null);
			account.Part ("fight").Add (new XAttribute ("fightId", response.getFightId ()), new XAttribute ("fightType", 3),
				new XAttribute ("duplicateNo", request.getDuplicateNo ()), new XAttribute ("stepNo", floor), new XAttribute ("revives", 0));
		}
		session.Send (ServerMessage.SERVER_STARTFIGHT_RESP, response);
	}

	private static void ClaimDrop (Session session, byte[] body)
	{
		Account account = session.Account;
		int floor = NextFloor (account);
		ReceiveDragonResp response = new ReceiveDragonResp ();
		response.setDropItemReList (new List<object> ());
		if (floor > FLOORS || floor % 2 != 0) {
			response.setResult (FLOOR_LOCKED);
		} else {
			DropItemInfoRe coins = new DropItemInfoRe ();
			coins.setItemType (11);
			coins.setNum ((int)Floor (account, floor).Attribute ("DropMoney"));
			account.AddToRole ("coin", coins.getNum ());
			Pass (account);
			LoginHandler.PushRole (session);
			response.getDropItemReList ().Add (coins);
			response.setResult (1);
		}
		response.setDropItemListCount (response.getDropItemReList ().Count);
		session.Send (ServerMessage.SERVER_DRAGONDROP_RESP, response);
	}

	private static void Reset (Session session, byte[] body)
	{
		XElement dragon = session.Account.Part ("dragon");
		ResetDragonResp response = new ResetDragonResp ();
		int left = (int)dragon.Attribute ("leftTimes");
		if (left <= 0) {
			response.setResult (NO_RESETS_LEFT);
		} else {
			dragon.SetAttributeValue ("leftTimes", left - 1);
			dragon.SetAttributeValue ("dragonIndex", 0);
			foreach (XElement hero in session.Account.Part ("heroes").Elements ("hero").Where (h => h.Attribute ("fullHp") != null)) {
				hero.SetAttributeValue ("hp", (string)hero.Attribute ("fullHp"));
				hero.SetAttributeValue ("fullHp", null);
			}
			QueryDragonProgressResp progress = World.Message<QueryDragonProgressResp> (dragon);
			progress.setResult (1);
			session.Send (ServerMessage.SERVER_DRAGONPROGESS_RESP, progress);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_DRAGONRESET_RESP, response);
	}
}
