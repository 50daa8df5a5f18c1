// Stand-in of the game's server: what the account holds besides heroes. <props> rows <prop propNo
// count coldCountDownTime>, <equips> rows <equip equipNo count ...> and <fragments> rows <fragment
// fragmentNo fragmentNum fragmentName ...>, named as PropInfoRe, EquipInfoRe and QueryFragmentInfoRe.
// Each list answers its query and is sent again (pushed) whenever a request changes it. Using a prop
// gives its Props Value in coins; selling gives the item's Sale price in coins a piece. The fragment
// sources ask how many attempts each dropping stage has left today (CampaignHandler's count).
using System.Collections.Generic;
using System.Xml.Linq;

public static class ItemHandler
{
	/// <summary>"Not enough items." in the ErrorCode table.</summary>
	public const int NOT_ENOUGH_ITEMS = 71043;
	/// <summary>"Your level is too low to use this." in the ErrorCode table (the client checks first).</summary>
	public const int LEVEL_TOO_LOW = 80000;
	/// <summary>The item types of SaleAnythingRe and ItemInfoForSoldierUpgradeRe (PropInfo's constants).</summary>
	public const byte PATCH = 2, EQUIP = 5, PROP = 6;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_PROP_REQ] = (session, body) => SendProps (session);
		server.Handlers [ServerMessage.SERVER_EQUIP_REQ] = (session, body) => SendEquips (session);
		server.Handlers [ServerMessage.SERVER_QUERYFRAGMENTINFO_REQ] = (session, body) => SendFragments (session);
		server.Handlers [ServerMessage.SERVER_USEPROP_REQ] = UseProp;
		server.Handlers [ServerMessage.SERVER_SALEANYTHING_REQ] = Sell;
		server.Handlers [ServerMessage.SERVER_QUERYCARBONLEFTTIME_REQ] = StageTimes;
	}

	public static void SendProps (Session session)
	{
		QueryPropResp response = new QueryPropResp ();
		response.setResult (1);
		response.setPropList (World.Messages<PropInfoRe> (session.Account.Part ("props"), "prop"));
		response.setPropListSize (response.getPropList ().Count);
		session.Send (ServerMessage.SERVER_PROP_RESP, response);
	}

	public static void SendEquips (Session session)
	{
		QueryEquipResp response = new QueryEquipResp ();
		response.setResult (1);
		response.setEquipList (World.Messages<EquipInfoRe> (session.Account.Part ("equips"), "equip"));
		response.setEquipListSize (response.getEquipList ().Count);
		session.Send (ServerMessage.SERVER_EQUIP_RESP, response);
	}

	public static void SendFragments (Session session)
	{
		QueryFragmentInfoResp response = new QueryFragmentInfoResp ();
		response.setResult (1);
		response.setFragmentInfoList (World.Messages<QueryFragmentInfoRe> (session.Account.Part ("fragments"), "fragment"));
		response.setFragmentInfoListSize (response.getFragmentInfoList ().Count);
		session.Send (ServerMessage.SERVER_QUERYFRAGMENTINFO_RESP, response);
	}

	/// <summary>The account's row of the item of that type (PROP, EQUIP, PATCH) and number, or null.</summary>
	private static XElement Held (Account account, byte type, int no)
	{
		string[] kind = Kind (type);
		foreach (XElement row in account.Part (kind [0]).Elements (kind [1])) {
			if ((int)row.Attribute (kind [2]) == no) {
				return row;
			}
		}
		return null;
	}

	/// <summary>The part, row name, number attribute and count attribute of an item type.</summary>
	private static string[] Kind (byte type)
	{
		return type == PROP ? new[] { "props", "prop", "propNo", "count" }
			: type == EQUIP ? new[] { "equips", "equip", "equipNo", "count" }
			: new[] { "fragments", "fragment", "fragmentNo", "fragmentNum" };
	}

	/// <summary>How many of the item the account holds.</summary>
	public static int Count (Account account, byte type, int no)
	{
		XElement row = Held (account, type, no);
		return row == null ? 0 : (int)row.Attribute (Kind (type) [3]);
	}

	/// <summary>Takes count pieces (the caller checked them); a row that reaches 0 goes.</summary>
	public static void Take (Account account, byte type, int no, int count)
	{
		XElement row = Held (account, type, no);
		string name = Kind (type) [3];
		int left = (int)row.Attribute (name) - count;
		if (left > 0) {
			row.SetAttributeValue (name, left);
		} else {
			row.Remove ();
		}
	}

	/// <summary>Sends the lists of these types again (a hero, 1, the heroes and the fragments a held one turns into).</summary>
	public static void Push (Session session, ICollection<byte> types)
	{
		if (types.Contains (PROP)) SendProps (session);
		if (types.Contains (EQUIP)) SendEquips (session);
		if (types.Contains (PATCH) || types.Contains (1)) SendFragments (session);
		if (types.Contains (1)) HeroHandler.PushHeroes (session);
	}

	private static void UseProp (Session session, byte[] body)
	{
		UsePropReq request = GameServer.Decode<UsePropReq> (body);
		Account account = session.Account;
		XElement prop = Tables.Row ("Props", request.getPropNo ());
		UsePropResp response = new UsePropResp ();
		response.setPropBoxList (new List<object> ());
		if (prop == null || (int)prop.Attribute ("CanUse") != 1 || request.getCount () < 1 || Count (account, PROP, request.getPropNo ()) < request.getCount ()) {
			response.setResult (NOT_ENOUGH_ITEMS);
		} else if (account.RoleValue ("level") < (int)prop.Attribute ("LevelLimit")) {
			response.setResult (LEVEL_TOO_LOW);
		} else {
			Take (account, PROP, request.getPropNo (), request.getCount ());
			account.AddToRole ("coin", (long)(int)prop.Attribute ("Value") * request.getCount ());
			SendProps (session);
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_USEPROP_RESP, response);
	}

	/// <summary>Sells every entry or, if one is short or unsellable (Sale -1), none.</summary>
	private static void Sell (Session session, byte[] body)
	{
		SaleAnythingReq request = GameServer.Decode<SaleAnythingReq> (body);
		Account account = session.Account;
		SaleAnythingResp response = new SaleAnythingResp ();
		long coins = 0;
		List<byte> types = new List<byte> ();
		foreach (SaleAnythingRe item in request.getSaleItemList ()) {
			XElement row = Tables.Row (item.getItemType () == PROP ? "Props" : item.getItemType () == EQUIP ? "Equip" : "HeroPatch", item.getItemNo ());
			if (row == null || (int)row.Attribute ("Sale") == -1 || item.getCount () < 1 || Count (account, item.getItemType (), item.getItemNo ()) < item.getCount ()) {
				response.setResult (NOT_ENOUGH_ITEMS);
				session.Send (ServerMessage.SERVER_SALEANYTHING_RESP, response);
				return;
			}
			coins += (long)(int)row.Attribute ("Sale") * item.getCount ();
		}
		foreach (SaleAnythingRe item in request.getSaleItemList ()) {
			Take (account, item.getItemType (), item.getItemNo (), item.getCount ());
			types.Add (item.getItemType ());
		}
		account.AddToRole ("coin", coins);
		Push (session, types);
		LoginHandler.PushRole (session);
		response.setResult (1);
		session.Send (ServerMessage.SERVER_SALEANYTHING_RESP, response);
	}

	/// <summary>"c,s;c,s" of the stages that drop a fragment → the attempts left at each, "n;n".</summary>
	private static void StageTimes (Session session, byte[] body)
	{
		string[] stages = GameServer.Decode<QueryCarbonLeftTimesReq> (body).getCarbonInfo ().Split (';');
		QueryCarbonLeftTimesResp response = new QueryCarbonLeftTimesResp ();
		response.setResult (1);
		response.setCarbonInfo (string.Join (";", System.Array.ConvertAll (stages, stage => {
			string[] at = stage.Split (',');
			return CampaignHandler.Left (session.Account, int.Parse (at [0]), int.Parse (at [1])).ToString ();
		})));
		session.Send (ServerMessage.SERVER_QUERYCARBONLEFTTIME_RESP, response);
	}
}
