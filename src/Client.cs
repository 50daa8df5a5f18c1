using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's connection to its server: the session's data, connecting and closing, and the
/// dispatcher that hands each received message to its listener.
/// </summary>
public class Client
{
	private static Client instance;

	public ClientData Data = new ClientData ();

	public static Client Instance ()
	{
		if (instance == null) {
			instance = new Client ();
		}
		return instance;
	}

	/// <summary>Connects to the server that GameConfig names (the one picked in Login).</summary>
	public void Connect ()
	{
		Config.getInstance ().loadConfig ();
		UnitySocket.Instance.SocketInit ();
		UnitySocket.Instance.Connect ();
	}

	public void CloseSocket ()
	{
		UnitySocket.Instance.Close ();
	}

	/// <summary>Logs in again with the last login's account: the server answered 10008 (session lost).</summary>
	public void SendAutoLoginMessage ()
	{
		LoginGameState.Instance.SendAutoLoginMessage ();
	}

	/// <summary>Logs out of the game server (nothing waits for its answer) and goes back to the Login screen.</summary>
	public void BackToLogin ()
	{
		NetUtils.Send (ServerMessage.SERVER_LOGOUT_REQ, false);
		CloseSocket ();
		SwitchLevel.Instance.Switch ("Login");
	}

	/// <summary>
	/// Decodes the received frames on the main thread (SocketMgr.Update pumps it) and calls the
	/// listener of each id. One listener per id: adding again replaces it.
	/// </summary>
	public static class NetMessageDispather
	{
		private static readonly Dictionary<int, EventDispatchers.EventHandler> listeners = new Dictionary<int, EventDispatchers.EventHandler> ();

		/// <summary>The class of each response id, as its listener casts it.</summary>
		private static readonly Dictionary<int, Type> responses = new Dictionary<int, Type> {
			{ 40966, typeof(LoginResp) },
			{ 40968, typeof(LoginResp) },
			{ 40984, typeof(LoginResp) },
			{ 40987, typeof(PushRoleLevelUpResp) },
			{ 40992, typeof(QueryForceResp) },
			{ 40994, typeof(QueryAddForceResp) },
			{ 40996, typeof(AddForceResp) },
			{ 40998, typeof(SignUpdateResp) },
			{ 41000, typeof(UpdateNameResp) },
			{ 41008, typeof(QueryGuideInfoResp) },
			{ 41010, typeof(QueryGuideInfoResp) },
			{ 41012, typeof(QueryPlotInfoResp) },
			{ 41014, typeof(QueryPlotInfoResp) },
			{ 41016, typeof(ActivateResp) },
			{ 41024, typeof(FirstChargeQueryResp) },
			{ 41026, typeof(FirstChargeRewardResp) },
			{ 41030, typeof(ChangePicResp) },
			{ 41032, typeof(GetOrderResp) },
			{ 41218, typeof(QueryHeroInfoResp) },
			{ 41234, typeof(QueryMonsterStockInfoResp) },
			{ 41236, typeof(QueryStuffInfoResp) },
			{ 41240, typeof(HeroLevelUpResp) },
			{ 41242, typeof(UpgradeHeroByEquipResp) },
			{ 41244, typeof(UpgradeHeroByFragmentResp) },
			{ 41474, typeof(QueryCarbonResp) },
			{ 41476, typeof(CarbonStarExchangeResp) },
			{ 41478, typeof(QueryCarbonLeftTimesResp) },
			{ 41730, typeof(QuerySoldierResp) },
			{ 41732, typeof(SoldierUpgradeResp) },
			{ 41986, typeof(QueryActivityTimeLimitInfoResp) },
			{ 41988, typeof(QueryActivityLoginInfoResp) },
			{ 41990, typeof(QueryActivityEverydayInfoResp) },
			{ 41992, typeof(QueryActivityAchievementInfoResp) },
			{ 41995, typeof(QueryOperatingActivityInfoResp) },
			{ 42000, typeof(ActivityPromptInfoResp) },
			{ 42002, typeof(ActivityAwardResp) },
			{ 42004, typeof(ActivityAwardResp) },
			{ 42006, typeof(ActivityAwardResp) },
			{ 42008, typeof(ActivityAwardResp) },
			{ 42016, typeof(ActivityAwardResp) },
			{ 42018, typeof(ChatResp) },
			{ 42034, typeof(MailListResp) },
			{ 42036, typeof(SendMailResp) },
			{ 42038, typeof(ReadMailResp) },
			{ 42040, typeof(DelMailResp) },
			{ 42048, typeof(GetMailAttachmentResp) },
			{ 42242, typeof(QueryFriendInfoResp) },
			{ 42258, typeof(DelFriendInfoResp) },
			{ 42260, typeof(FriendPowerResp) },
			{ 42264, typeof(QueryInviteInfoResp) },
			{ 42272, typeof(AddInviteInfoResp) },
			{ 42274, typeof(FamilyRolesInfoResp) },
			{ 42290, typeof(QueryFragmentInfoResp) },
			{ 42294, typeof(LotteryResp) },
			{ 42296, typeof(QueryLotteryInfoResp) },
			{ 42306, typeof(QueryItemResp) },
			{ 42308, typeof(BuyItemResp) },
			{ 42312, typeof(Meteor2._2_Protocol.QueryMoneyResp) },
			{ 42314, typeof(ParseGolds2CoinsResp) },
			{ 42316, typeof(QueryParseGolds2CoinsResp) },
			{ 42322, typeof(RankListResp) },
			{ 42324, typeof(QueryInfiniteItemResp) },
			{ 42326, typeof(QueryInfiniteItemResp) },
			{ 42338, typeof(QueryInfiniteItemResp) },
			{ 42340, typeof(BuyItemResp) },
			{ 42354, typeof(QueryPropResp) },
			{ 42356, typeof(UsePropResp) },
			{ 42360, typeof(SaleAnythingResp) },
			{ 42370, typeof(QueryEquipResp) },
			{ 42372, typeof(DressEquipResp) },
			{ 42374, typeof(EquipFormulaResp) },
			{ 42498, typeof(QueryDragonProgressResp) },
			{ 42500, typeof(ReceiveDragonResp) },
			{ 42502, typeof(ResetDragonResp) },
			{ 45058, typeof(StartFightResp) },
			{ 45060, typeof(SendFightEndResp) },
			{ 45074, typeof(QueryReviveResp) },
			{ 45076, typeof(RoleReviveResp) },
			{ 45088, typeof(QuitFightResp) },
			{ 45090, typeof(QueryCarbonDetailResp) },
			{ 45092, typeof(FriendSupportResp) },
			{ 45096, typeof(UseInfinitePropResp) },
			{ 45104, typeof(InfiniteEnemyResp) },
			{ 45106, typeof(QueryCarbonStarsResp) },
			{ 45112, typeof(SweepResp) },
			{ 45138, typeof(SpanMatchResp) },
			{ 45140, typeof(GymScheduleResp) },
			{ 45142, typeof(SpanGymRankResp) },
			{ 45152, typeof(CancelMatchResp) },
			{ 45154, typeof(BuyChallengeTimesResp) },
		};

		public static void addEventListener (int messageId, EventDispatchers.EventHandler handler)
		{
			listeners [messageId] = handler;
		}

		public static void removeEventListener (int messageId)
		{
			listeners.Remove (messageId);
		}

		/// <summary>Removes the id's listener only while it is still this handler.</summary>
		public static void removeEventListener (int messageId, EventDispatchers.EventHandler handler)
		{
			EventDispatchers.EventHandler current;
			if (listeners.TryGetValue (messageId, out current) && current == handler) {
				listeners.Remove (messageId);
			}
		}

		public static void OnUpdate ()
		{
			int messageId;
			byte[] body;
			while (UnitySocket.Instance.TryReceive (out messageId, out body)) {
				EventDispatchers.EventHandler handler;
				if (listeners.TryGetValue (messageId, out handler)) {
					handler (messageId, Decode (messageId, body));
				}
			}
		}

		/// <summary>The body as its response class, or null for an id that has none.</summary>
		private static object Decode (int messageId, byte[] body)
		{
			Type type;
			if (!responses.TryGetValue (messageId, out type)) {
				return null;
			}
			MessageBody message = (MessageBody)Activator.CreateInstance (type);
			ProtocolSequence.Read (message, new MemoryStream (body));
			return message;
		}
	}
}
