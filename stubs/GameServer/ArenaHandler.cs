// Stand-in of the game's server: the arena. Each account that plays it holds <arena gymScore winNum
// allChallengeNum leftTimes> (SpanGymRankRoleRe's fields and the attempts left); its stage is the
// GymScoreStage row of its score, its stage rank its place among the stage's players by score.
// The rank lists (45141) are the account's stage or the top ten; a match request (45137) with flag 3
// answers the attempts left, with flag 1 waits (result 2) for another waiting account, else for a
// robot of RobotFight after RobotWait; both sides of a match spend an attempt and get the fight
// start pushed (45058, fight type 4). A cancel (45145) stops the wait. Bought attempts (45153) cost
// BuyArenaCost diamonds for BuyArenaTimes attempts. In a duel of two players each side's ready
// (45143) starts it (45144) once both are, and each progress (45139) goes to the other (45140). The
// end of a duel (45059) moves the score, and a stage reached pays 10 diamonds a stage.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

public static class ArenaHandler
{
	/// <summary>"No arena attempts left."</summary>
	public const int NO_ATTEMPTS = 70814;
	/// <summary>"You are not waiting for a match."</summary>
	public const int NOT_WAITING = 70815;
	public const int WIN_SCORE = 30;
	public const int LOSS_SCORE = 20;
	/// <summary>How long a lone player waits before a robot is matched, in milliseconds.</summary>
	public static int RobotWait = 3000;

	/// <summary>One side of a fight: the other side (null for a robot), the fight's id, whether this side is ready.</summary>
	private class Duel
	{
		public Account Opponent;
		public string FightId;
		public bool Ready;
	}

	private static readonly Dictionary<Account, Timer> waiting = new Dictionary<Account, Timer> ();
	private static readonly Dictionary<Account, Duel> duels = new Dictionary<Account, Duel> ();
	private static int lastFightId;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_ArenaRank_REQ] = Ranks;
		server.Handlers [ServerMessage.SERVER_ArenaChallenge_REQ] = Match;
		server.Handlers [ServerMessage.SERVER_UnArenaChallenge_REQ] = Cancel;
		server.Handlers [ServerMessage.SERVER_AddArenaChallengeNum_REQ] = Buy;
		server.Handlers [ServerMessage.SERVER_ARENAFIGHT_WAIT_REQ] = Ready;
		server.Handlers [ServerMessage.SERVER_ARENAFIGHT_PERCENT_REQ] = Progress;
		GameServer.Handler next;
		server.Handlers.TryGetValue (ServerMessage.SERVER_ENDFIGHT_REQ, out next);
		server.Handlers [ServerMessage.SERVER_ENDFIGHT_REQ] = (session, body) => {
			if (duels.ContainsKey (session.Account)) {
				End (session, GameServer.Decode<SendFightEndReq> (body).getFightResult () == 1);
			} else if (next != null) {
				next (session, body);
			}
		};
	}

	private static XElement Arena (Account account)
	{
		return account.Element.Element ("arena");
	}

	private static int Score (Account account)
	{
		return (int)Arena (account).Attribute ("gymScore");
	}

	/// <summary>The GymScoreStage row the score falls in.</summary>
	public static int Stage (int score)
	{
		int stage = 1;
		while (Tables.Row ("GymScoreStage", stage + 1) != null && Tables.Int ("GymScoreStage", stage + 1, "MinScore") <= score) {
			stage++;
		}
		return stage;
	}

	/// <summary>The arena's players, best score first.</summary>
	private static List<Account> Players (World world)
	{
		return world.Accounts ().Where (a => Arena (a) != null).OrderByDescending (Score).ThenBy (a => a.Name).ToList ();
	}

	/// <summary>The account's place among its stage's players, from 1.</summary>
	public static int StageRank (World world, Account account)
	{
		int stage = Stage (Score (account));
		return Players (world).Where (a => Stage (Score (a)) == stage).ToList ().IndexOf (account) + 1;
	}

	private static SpanGymRankRoleRe Row (Account account)
	{
		SpanGymRankRoleRe row = World.Message<SpanGymRankRoleRe> (Arena (account));
		row.setUid ((string)account.Role.Attribute ("roleUID"));
		row.setRoleName ((string)account.Role.Attribute ("roleName"));
		row.setRolePic ((string)account.Role.Attribute ("iconName"));
		List<object> heroes = new List<object> ();
		foreach (XElement hero in account.Part ("heroes").Elements ("hero").Where (h => (int)h.Attribute ("status") == 1)) {
			heroes.Add (World.Message<GymHeroInfoRe> (hero));
		}
		row.setGymHeroInfoList (heroes);
		row.setGymHeroInfoListSize (heroes.Count);
		return row;
	}

	private static void Ranks (Session session, byte[] body)
	{
		World world = session.Server.World;
		Account account = session.Account;
		int stage = Stage (Score (account));
		IEnumerable<Account> players = Players (world);
		players = GameServer.Decode<SpanGymRankReq> (body).getRankType () == 1 ? players.Where (a => Stage (Score (a)) == stage) : players.Take (10);
		SpanGymRankResp response = new SpanGymRankResp ();
		response.setResult (1);
		response.setStage ((byte)stage);
		response.setStageRank (StageRank (world, account));
		response.setGymScore (Score (account));
		response.setRankRoleList (players.Select (a => (object)Row (a)).ToList ());
		response.setRankRoleListSize (response.getRankRoleList ().Count);
		session.Send (ServerMessage.SERVER_ArenaRank_RESP, response);
	}

	private static void Attempts (Session session)
	{
		SpanMatchResp response = new SpanMatchResp ();
		response.setResult (1);
		response.setSideRoleName ((string)Arena (session.Account).Attribute ("leftTimes"));
		session.Send (ServerMessage.SERVER_ArenaChallenge_RESP, response);
	}

	private static void Match (Session session, byte[] body)
	{
		Account account = session.Account;
		GameServer server = session.Server;
		if (GameServer.Decode<SpanMatchReq> (body).getMatchFlag () != 1) {
			Attempts (session);
			return;
		}
		SpanMatchResp response = new SpanMatchResp ();
		response.setSideRoleName (string.Empty);
		if ((int)Arena (account).Attribute ("leftTimes") <= 0) {
			response.setResult (NO_ATTEMPTS);
			session.Send (ServerMessage.SERVER_ArenaChallenge_RESP, response);
			return;
		}
		response.setResult (2);
		session.Send (ServerMessage.SERVER_ArenaChallenge_RESP, response);
		Account other = waiting.Keys.FirstOrDefault (a => a != account && server.Online (a));
		if (other != null) {
			StopWaiting (other);
			string fightId = "A" + (++lastFightId);
			Start (server, account, other, fightId);
			Start (server, other, account, fightId);
		} else if (!waiting.ContainsKey (account)) {
			waiting [account] = new Timer (state => {
				lock (server.World) {
					if (StopWaiting (account)) {
						Start (server, account, null, "A" + (++lastFightId));
					}
				}
			}, null, RobotWait, Timeout.Infinite);
		}
	}

	private static bool StopWaiting (Account account)
	{
		Timer timer;
		if (!waiting.TryGetValue (account, out timer)) {
			return false;
		}
		timer.Dispose ();
		return waiting.Remove (account);
	}

	/// <summary>Spends an attempt and pushes the start of the fight against the opponent, or a robot when null.</summary>
	private static void Start (GameServer server, Account account, Account opponent, string fightId)
	{
		XElement arena = Arena (account);
		arena.SetAttributeValue ("leftTimes", (int)arena.Attribute ("leftTimes") - 1);
		duels [account] = new Duel { Opponent = opponent, FightId = fightId };
		StartFightResp start = new StartFightResp ();
		start.setResult (1);
		start.setFightType (4);
		start.setFightId (fightId);
		start.setEnemyInfoList (new List<object> ());
		start.setServerId (1);
		start.setSideRoleName (opponent == null ? string.Empty : (string)opponent.Role.Attribute ("roleName"));
		start.setRolePic (opponent == null ? string.Empty : (string)opponent.Role.Attribute ("iconName"));
		start.setStage ((byte)Stage (Score (account)));
		start.setFlowNo (1);
		start.setIsRobot ((byte)(opponent == null ? 1 : 0));
		start.setRobotNo (1);
		server.Push (account, ServerMessage.SERVER_STARTFIGHT_RESP, start);
	}

	private static void Cancel (Session session, byte[] body)
	{
		CancelMatchResp response = new CancelMatchResp ();
		response.setResult (StopWaiting (session.Account) ? 1 : NOT_WAITING);
		session.Send (ServerMessage.SERVER_UnArenaChallenge_RESP, response);
	}

	private static void Buy (Session session, byte[] body)
	{
		Account account = session.Account;
		int cost = Tables.Int ("Settings", "BuyArenaCost", "Value");
		BuyChallengeTimesResp response = new BuyChallengeTimesResp ();
		if (account.RoleValue ("gold") < cost) {
			response.setResult (ShopHandler.NOT_ENOUGH_GOLD);
		} else {
			XElement arena = Arena (account);
			account.AddToRole ("gold", -cost);
			arena.SetAttributeValue ("leftTimes", (int)arena.Attribute ("leftTimes") + Tables.Int ("Settings", "BuyArenaTimes", "Value"));
			LoginHandler.PushRole (session);
			Attempts (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_AddArenaChallengeNum_RESP, response);
	}

	/// <summary>A side is ready; once both are, both start. The answer has no body.</summary>
	private static void Ready (Session session, byte[] body)
	{
		Duel duel;
		if (!duels.TryGetValue (session.Account, out duel) || duel.Opponent == null) {
			return;
		}
		duel.Ready = true;
		Duel other;
		if (duels.TryGetValue (duel.Opponent, out other) && other.FightId == duel.FightId && other.Ready) {
			session.Server.Push (session.Account, ServerMessage.SERVER_ARENAFIGHT_WAIT_RESP, null);
			session.Server.Push (duel.Opponent, ServerMessage.SERVER_ARENAFIGHT_WAIT_RESP, null);
		}
	}

	private static void Progress (Session session, byte[] body)
	{
		Duel duel;
		if (duels.TryGetValue (session.Account, out duel) && duel.Opponent != null) {
			GymScheduleResp progress = new GymScheduleResp ();
			progress.setShedule (GameServer.Decode<GymSheduleReq> (body).getShedule ());
			session.Server.Push (duel.Opponent, ServerMessage.SERVER_ARENAFIGHT_PERCENT_RESP, progress);
		}
	}

	/// <summary>Ends the account's duel: the score moves, and a higher stage reached pays diamonds.</summary>
	private static void End (Session session, bool won)
	{
		Account account = session.Account;
		World world = session.Server.World;
		XElement arena = Arena (account);
		duels.Remove (account);
		SendFightEndResp response = new SendFightEndResp ();
		response.setResult (1);
		response.setFightResult (won ? 1 : 0);
		response.setFightType (4);
		response.setDropItemReList (new List<object> ());
		response.setBeforeStage ((byte)Stage (Score (account)));
		response.setBeforestageRank (StageRank (world, account));
		arena.SetAttributeValue ("gymScore", System.Math.Max (0, Score (account) + (won ? WIN_SCORE : -LOSS_SCORE)));
		arena.SetAttributeValue ("allChallengeNum", (int)arena.Attribute ("allChallengeNum") + 1);
		if (won) {
			arena.SetAttributeValue ("winNum", (int)arena.Attribute ("winNum") + 1);
		}
		response.setCurrStage ((byte)Stage (Score (account)));
		response.setCurrStageRank (StageRank (world, account));
		if (response.getCurrStage () > response.getBeforeStage ()) {
			response.setDropGold (10 * response.getCurrStage ());
			account.AddToRole ("gold", response.getDropGold ());
			LoginHandler.PushRole (session);
		}
		session.Send (ServerMessage.SERVER_ENDFIGHT_RESP, response);
	}
}
