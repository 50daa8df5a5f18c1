// Stand-in of the game's server: activities. The activity prompts (the red dots) are the account's
// <activities> element: its <prompt> rows (ActivityPromptInfoResp's fields, one reply each) and the
// operating activities running ("types", e.g. "7;8"), which the server pushes (41995) once the main
// city has asked for its login reward, as no client code asks for them. The login reward is
// <loginReward currentDay claimed>: a <day> row a day (ActivityLoginInfoRe's fields), the day the
// role is on and the date its reward was claimed (empty while it is still to claim). On a later
// date after a claim the role moves on to the next day (after the last day, the first again).
// Claiming adds the day's item as ShopHandler.Give adds it (a hero, fragments, a prop, gold coins,
// diamonds...), pushes it and the role, and answers with the reward's text (rewardInfo, a text key
// with {0} the amount and {1} the item's name) and the days signed in; a second claim on the same date is refused.
// The everyday activities are <everyday> and the achievements <achievements>: <activity> rows
// named as ActivityEverydayInfoRe's (ActivityAchievementInfoRe's) fields, each with <quest>,
// <rate> and <reward> rows (ActivityCommonItemInfoRe's fields), the text key of its claim's
// prompt (awardInfo, {0} the amount) and what the claim adds to the role (coin, gold). An
// activity is finished while a <prompt> of its type (1 everyday, 2 achievement) names it; a
// claim adds its reward, pushes the role, and drops the activity and its prompt; an unfinished
// or unknown activity is refused.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

public static class ActivityHandler
{
	/// <summary>"Today's login reward has been claimed already." in the ErrorCode table.</summary>
	public const int ALREADY_CLAIMED = 70401;
	/// <summary>"This task is not finished yet." in the ErrorCode table.</summary>
	public const int NOT_FINISHED = 70402;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYPROMPTINFO_REQ] = QueryPrompts;
		server.Handlers [ServerMessage.SERVER_LOGINREWARD_REQ] = QueryLoginReward;
		server.Handlers [ServerMessage.SERVER_GETLOGINREWARD_REQ] = ClaimLoginReward;
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYEVERYDAYINFO_REQ] = (session, body) => {
			QueryActivityEverydayInfoResp response = new QueryActivityEverydayInfoResp ();
			response.setResult (1);
			response.setAwardInfo (Activities<ActivityEverydayInfoRe> (session.Account.Part ("everyday")));
			response.setAwardInfoCount (response.getAwardInfo ().Count);
			session.Send (ServerMessage.SERVER_QUERYACTIVITYEVERYDAYINFO_RESP, response);
		};
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYACHIEVEMENT_REQ] = (session, body) => {
			QueryActivityAchievementInfoResp response = new QueryActivityAchievementInfoResp ();
			response.setResult (1);
			response.setAchievementInfoList (Activities<ActivityAchievementInfoRe> (session.Account.Part ("achievements")));
			response.setAchievementInfoListSize (response.getAchievementInfoList ().Count);
			session.Send (ServerMessage.SERVER_QUERYACTIVITYACHIEVEMENT_RESP, response);
		};
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYAWARD_REQ] = (session, body) =>
			Claim (session, body, "everyday", 1, ServerMessage.SERVER_QUERYACTIVITYAWARD_RESP);
		server.Handlers [ServerMessage.SERVER_QUERYACTIVITYAWARDREQ_REQ] = (session, body) =>
			Claim (session, body, "achievements", 2, ServerMessage.SERVER_QUERYACTIVITYAWARDREQ_RESP);
	}

	/// <summary>The activity rows, each with its quest, rate and reward lists.</summary>
	private static List<object> Activities<T> (XElement part) where T : MessageBody, new()
	{
		List<object> list = new List<object> ();
		foreach (XElement row in part.Elements ("activity")) {
			T activity = World.Message<T> (row);
			foreach (string name in new[] { "quest", "rate", "reward" }) {
				List<object> items = World.Messages<ActivityCommonItemInfoRe> (row, name);
				typeof(T).GetField (name + "List", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (activity, items);
				typeof(T).GetField (name + "ListSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (activity, items.Count);
			}
			list.Add (activity);
		}
		return list;
	}

	/// <summary>Claims a finished activity of that part and prompt type: its reward, then it and its prompt go.</summary>
	private static void Claim (Session session, byte[] body, string partName, int promptType, int reply)
	{
		int no = GameServer.Decode<ActivityAwardReq> (body).getValue ();
		XElement activities = session.Account.Part ("activities");
		XElement prompt = null, activity = null;
		foreach (XElement row in activities.Elements ("prompt")) {
			if ((int)row.Attribute ("promptType") == promptType && (int)row.Attribute ("missionNo") == no) {
				prompt = row;
			}
		}
		foreach (XElement row in session.Account.Part (partName).Elements ("activity")) {
			if ((int)row.Attribute ("activityNo") == no) {
				activity = row;
			}
		}
		ActivityAwardResp response = new ActivityAwardResp ();
		response.setValue (no);
		response.setRewardInfo (string.Empty);
		response.setRewardList (new List<object> ());
		if (prompt == null || activity == null) {
			response.setResult (NOT_FINISHED);
			session.Send (reply, response);
			return;
		}
		int coin = (int?)activity.Attribute ("coin") ?? 0;
		int gold = (int?)activity.Attribute ("gold") ?? 0;
		session.Account.AddToRole ("coin", coin);
		session.Account.AddToRole ("gold", gold);
		prompt.Remove ();
		activity.Remove ();
		ActivityAwardInfoRe amount = new ActivityAwardInfoRe ();
		amount.setValue ((coin + gold).ToString ());
		response.getRewardList ().Add (amount);
		response.setRewardListSize (1);
		response.setRewardInfo ((string)activity.Attribute ("awardInfo") ?? string.Empty);
		response.setResult (1);
		LoginHandler.PushRole (session);
		session.Send (reply, response);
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
		XElement reward = LoginRewardToday (account);
		QueryActivityLoginInfoResp response = new QueryActivityLoginInfoResp ();
		response.setResult (1);
		response.setAwardInfo (World.Messages<ActivityLoginInfoRe> (reward, "day"));
		response.setAwardInfoCount (response.getAwardInfo ().Count);
		response.setCurrentDay ((byte)((int?)reward.Attribute ("currentDay") ?? 1));
		response.setCanAward ((byte)((string)reward.Attribute ("claimed") == Today ? 0 : 1));
		return response;
	}

	/// <summary>The account's login reward, moved on to the next day when the day's claim was on an earlier date.</summary>
	private static XElement LoginRewardToday (Account account)
	{
		XElement reward = account.Part ("loginReward");
		string claimed = (string)reward.Attribute ("claimed") ?? string.Empty;
		if (claimed.Length > 0 && string.CompareOrdinal (claimed, Today) < 0) {
			int day = ((int?)reward.Attribute ("currentDay") ?? 1) + 1;
			int days = 0;
			foreach (XElement row in reward.Elements ("day")) {
				days = Math.Max (days, (int)row.Attribute ("day"));
			}
			reward.SetAttributeValue ("currentDay", day > days ? 1 : day);
			reward.SetAttributeValue ("claimed", string.Empty);
		}
		return reward;
	}

	private static void ClaimLoginReward (Session session, byte[] body)
	{
		XElement reward = LoginRewardToday (session.Account);
		int currentDay = (int?)reward.Attribute ("currentDay") ?? 1;
		ActivityAwardResp response = new ActivityAwardResp ();
		response.setRewardInfo (string.Empty);
		response.setRewardList (new List<object> ());
		if ((string)reward.Attribute ("claimed") == Today) {
			response.setResult (ALREADY_CLAIMED);
			session.Send (ServerMessage.SERVER_GETLOGINREWARD_RESP, response);
			return;
		}
		reward.SetAttributeValue ("claimed", Today);
		response.setRewardInfo ("4-7-14");
		foreach (XElement row in reward.Elements ("day")) {
			if ((int)row.Attribute ("day") != currentDay) {
				continue;
			}
			ActivityLoginInfoRe day = World.Message<ActivityLoginInfoRe> (row);
			ShopHandler.Give (session.Account, day.getItemType (), day.getItemNo ().ToString (), day.getItemNum ());
			ItemHandler.Push (session, new[] { day.getItemType () });
			response.setRewardInfo (day.getItemType () == 11 ? "4-7-12" : day.getItemType () == 12 ? "4-7-13" : "4-7-401");
			ActivityAwardInfoRe amount = new ActivityAwardInfoRe ();
			amount.setValue (day.getItemNum ().ToString ());
			response.getRewardList ().Add (amount);
			// The item's name, as the client looks it up by its kind ({1} of 4-7-401).
			ActivityAwardInfoRe item = new ActivityAwardInfoRe ();
			item.setIsResolving (day.getItemType ());
			item.setValue (day.getItemNo ().ToString ());
			response.getRewardList ().Add (item);
		}
		response.setRewardListSize (response.getRewardList ().Count);
		response.setResult (1);
		// The days signed in, today's included.
		response.setValue (currentDay);
		LoginHandler.PushRole (session);
		session.Send (ServerMessage.SERVER_GETLOGINREWARD_RESP, response);
	}
}
