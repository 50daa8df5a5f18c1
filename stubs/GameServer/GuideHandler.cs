// Stand-in of the game's server: the role's tutorial and plot records, <guide rate plots> under the
// account (comma-separated done steps and played plot numbers). The query answers the record; a
// step or plot sent is added once and the record answered.
using System;
using System.Xml.Linq;

public static class GuideHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_GETUSERGUIDE_REQ] = QueryGuide;
		server.Handlers [ServerMessage.SERVER_SETUSERGUIDE_REQ] = SetGuide;
		server.Handlers [ServerMessage.SERVER_QUERYPLOTINFO_REQ] = QueryPlots;
		server.Handlers [ServerMessage.SERVER_UPDATEPLOTINFO_REQ] = UpdatePlots;
	}

	private static void QueryGuide (Session session, byte[] body)
	{
		session.Send (ServerMessage.SERVER_GETUSERGUIDE_RESP, Guide (session));
	}

	private static void SetGuide (Session session, byte[] body)
	{
		Add (session.Account.Part ("guide"), "rate", GameServer.Decode<SetGuideInfoReq> (body).getStep ());
		session.Send (ServerMessage.SERVER_SETUSERGUIDE_RESP, Guide (session));
	}

	private static void QueryPlots (Session session, byte[] body)
	{
		session.Send (ServerMessage.SERVER_QUERYPLOTINFO_RESP, Plots (session));
	}

	private static void UpdatePlots (Session session, byte[] body)
	{
		Add (session.Account.Part ("guide"), "plots", GameServer.Decode<UpdatePlotInfoReq> (body).getPlotNo ());
		session.Send (ServerMessage.SERVER_UPDATEPLOTINFO_RESP, Plots (session));
	}

	/// <summary>Adds the number to the comma-separated list in the attribute, unless it is there.</summary>
	private static void Add (XElement guide, string attribute, int number)
	{
		string list = (string)guide.Attribute (attribute) ?? "";
		if (Array.IndexOf (list.Split (','), number.ToString ()) < 0) {
			guide.SetAttributeValue (attribute, list.Length == 0 ? number.ToString () : list + "," + number);
		}
	}

	private static QueryGuideInfoResp Guide (Session session)
	{
		QueryGuideInfoResp response = new QueryGuideInfoResp ();
		response.setResult (1);
		response.setRate ((string)session.Account.Part ("guide").Attribute ("rate") ?? "");
		return response;
	}

	private static QueryPlotInfoResp Plots (Session session)
	{
		QueryPlotInfoResp response = new QueryPlotInfoResp ();
		response.setResult (1);
		response.setPlots ((string)session.Account.Part ("guide").Attribute ("plots") ?? "");
		return response;
	}
}
