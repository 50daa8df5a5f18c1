// Stand-in of the game's server: charging, the first-charge gift and redeem codes. The charge
// shop's items are the account's <charge> element: <item> rows named as QueryItemRe's fields, with
// the diamonds (gold) and gold VIP days (vipDays) a paid item gives; isFirst is 1 until the item is
// first paid. Nothing is paid here: only the platform's server calls Paid with a paid order (the
// client's sign info "partner#game#account#server#itemName#price#userName#debug"), which credits
// the item to the account of userName, sets the role's firstChargeFlag to 1 (gift to claim) on its
// first charge and pushes the role. The balance query answers the role's diamonds. The first-charge
// gift is <firstCharge>: <reward> rows named as FirstChargeQueryRe's fields (chuType 1 gold coins,
// 2 diamonds, 4 the hero no of <heroes>, owned then); its claim is refused unless the flag is 1,
// then sets it to 2. Redeem codes are <codes>: <code no coin gold used>; a code gives its coins and
// diamonds once; an unknown or used code is refused.
using System.Collections.Generic;
using System.Xml.Linq;

public static class ChargeHandler
{
	/// <summary>"Top up first to claim this gift." in the ErrorCode table.</summary>
	public const int NOT_CHARGED = 70601;
	/// <summary>"This code is not valid." in the ErrorCode table.</summary>
	public const int UNKNOWN_CODE = 70602;
	/// <summary>"This code has been used already." in the ErrorCode table.</summary>
	public const int USED_CODE = 70603;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_QUERYITEM_REQ] = QueryItems;
		server.Handlers [ServerMessage.SERVER_QUERYMONEYRESP_REQ] = (session, body) => {
			Meteor2._2_Protocol.QueryMoneyResp response = new Meteor2._2_Protocol.QueryMoneyResp ();
			response.setResult (1);
			response.setRemainMoney (session.Account.RoleValue ("gold"));
			session.Send (ServerMessage.SERVER_QUERYMONEYRESP_RESP, response);
		};
		server.Handlers [ServerMessage.SERVER_FIRSTBUYGIFT_REQ] = (session, body) => {
			FirstChargeQueryResp response = new FirstChargeQueryResp ();
			response.setResult (1);
			response.setRewardList (World.Messages<FirstChargeQueryRe> (session.Account.Part ("firstCharge"), "reward"));
			response.setRewardListCount (response.getRewardList ().Count);
			session.Send (ServerMessage.SERVER_FIRSTBUYGIFT_RESP, response);
		};
		server.Handlers [ServerMessage.SERVER_FIRSTCHARGEREWARD_REQ] = ClaimFirstCharge;
		server.Handlers [ServerMessage.SERVER_ACTIVATE_REQ] = Redeem;
	}

	private static void QueryItems (Session session, byte[] body)
	{
		QueryItemResp response = new QueryItemResp ();
		response.setResult (1);
		response.setQueryItemReList (World.Messages<QueryItemRe> (session.Account.Part ("charge"), "item"));
		response.setQueryItemReListCount (response.getQueryItemReList ().Count);
		session.Send (ServerMessage.SERVER_QUERYITEM_RESP, response);
	}

	/// <summary>The platform's server tells of a paid order: the item is credited to its account.</summary>
	public static void Paid (GameServer server, string order)
	{
		string[] fields = order.Split ('#');
		Account account = server.World.Find (fields [6]);
		lock (server.World) {
			foreach (XElement item in account.Part ("charge").Elements ("item")) {
				if ((string)item.Attribute ("name") != fields [4]) {
					continue;
				}
				account.AddToRole ("gold", (int)item.Attribute ("gold"));
				account.Role.SetAttributeValue ("goldVipLeftDays", ((int?)account.Role.Attribute ("goldVipLeftDays") ?? 0) + ((int?)item.Attribute ("vipDays") ?? 0));
				item.SetAttributeValue ("isFirst", 0);
				if (((int?)account.Role.Attribute ("firstChargeFlag") ?? 0) == 0) {
					account.Role.SetAttributeValue ("firstChargeFlag", 1);
				}
			}
		}
		LoginResp role = World.Message<LoginResp> (account.Role);
		role.setResult (1);
		server.Push (account, ServerMessage.SERVER_QUERYROLEINFO_RESP, role);
	}

	private static void ClaimFirstCharge (Session session, byte[] body)
	{
		FirstChargeRewardResp response = new FirstChargeRewardResp ();
		XElement role = session.Account.Role;
		if (((int?)role.Attribute ("firstChargeFlag") ?? 0) != 1) {
			response.setResult (NOT_CHARGED);
		} else {
			foreach (XElement reward in session.Account.Part ("firstCharge").Elements ("reward")) {
				int type = (int)reward.Attribute ("chuType");
				if (type == 1 || type == 2) {
					session.Account.AddToRole (type == 1 ? "coin" : "gold", (int)reward.Attribute ("num"));
				} else if (type == 4) {
					foreach (XElement hero in session.Account.Part ("heroes").Elements ("hero")) {
						if ((string)hero.Attribute ("heroNo") == (string)reward.Attribute ("no")) {
							hero.SetAttributeValue ("status", 1);
						}
					}
				}
			}
			role.SetAttributeValue ("firstChargeFlag", 2);
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_FIRSTCHARGEREWARD_RESP, response);
	}

	private static void Redeem (Session session, byte[] body)
	{
		string no = GameServer.Decode<ActivateReq> (body).getPropCardNo ();
		ActivateResp response = new ActivateResp ();
		response.setResult (UNKNOWN_CODE);
		foreach (XElement code in session.Account.Part ("codes").Elements ("code")) {
			if ((string)code.Attribute ("no") != no) {
				continue;
			}
			if ((string)code.Attribute ("used") == "1") {
				response.setResult (USED_CODE);
			} else {
				code.SetAttributeValue ("used", 1);
				session.Account.AddToRole ("coin", (int?)code.Attribute ("coin") ?? 0);
				session.Account.AddToRole ("gold", (int?)code.Attribute ("gold") ?? 0);
				LoginHandler.PushRole (session);
				response.setResult (1);
			}
		}
		session.Send (ServerMessage.SERVER_ACTIVATE_RESP, response);
	}
}
