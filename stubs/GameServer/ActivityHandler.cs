// Stand-in of the game's server: activities. The activity prompts (the red dots) are the account's
// <activities> element: its <prompt> rows (ActivityPromptInfoResp's fields, one reply each) and the
// operating activities running ("types", e.g. "7;8"), which the server pushes (41995) once the main
// city has asked for its login reward, as no client code asks for them. The login reward is
// <loginReward currentDay claimed>: a <day> row a day (ActivityLoginInfoRe's fields), and the date
// of the last claim.
using System;
using System.Xml.Linq;

public static class ActivityHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYPROMPTINFO_REQ] = QueryPrompts;
		server.Handlers [ServerMessage.SERVER_LOGINREWARD_REQ] = QueryLoginReward;
	}

	/// <summary>Today as the server keeps dates.</summary>
	public static string Today {
		get { return DateTime.Now.ToString ("yyyy-MM-dd"); }
	}

	private static void QueryPrompts (Session session, byte[] body)
	{
		foreach (object prompt in World.Messages<ActivityPromptInfoResp> (session.Account.Part ("activities"), "prompt")) {
			((ActivityPromptInfoResp)prompt).setResult (1);
			session.Send (ServerMessage.SERVER_QUERYACTIVITYPROMPTINFO_RESP, (ActivityPromptInfoResp)prompt);
		}
	}

	private static void QueryLoginReward (Session session, byte[] body)
	{
		session.Send (ServerMessage.SERVER_LOGINREWARD_RESP, LoginReward (session.Account));
		QueryOperatingActivityInfoResp operating = new QueryOperatingActivityInfoResp ();
		operating.setResult (1);
		operating.setActivityTypes ((string)session.Account.Part ("activities").Attribute ("types") ?? string.Empty);
		session.Send (ServerMessage.SERVER_OPERATINGACTIVITY_RESP, operating);
	}

	/// <summary>The reward days, today's day, and whether today's reward is still to claim.</summary>
	public static QueryActivityLoginInfoResp LoginReward (Account account)
	{
		XElement reward = account.Part ("loginReward");
		QueryActivityLoginInfoResp response = new QueryActivityLoginInfoResp ();
		response.setResult (1);
		response.setAwardInfo (World.Messages<ActivityLoginInfoRe> (reward, "day"));
		response.setAwardInfoCount (response.getAwardInfo ().Count);
		response.setCurrentDay ((byte)((int?)reward.Attribute ("currentDay") ?? 1));
		response.setCanAward ((byte)((string)reward.Attribute ("claimed") == Today ? 0 : 1));
		return response;
	}
}
