using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main city's requests to the server and the events that tell the screens about them:
/// campaign progress (sendCarbon), the trial tower (SendDragonFightInfo) and the gold exchange
/// (SendExchangeDiamond2Gold, then "Event_ReFresh_GoldExchange") fill RoleDataService; the role's
/// name and picture changes answer through mChangeRoleNameDelegate / mChangeRolePicDelegate and
/// update the role; the level-up push (40987) updates the role and shows RoleUpgrade's popup; the
/// replies to using and selling props raise "Event_ReFresh_Prop". Other parts raise their own
/// events here ("ReConnectedSuccess", "Event_ReFresh_Prop"). Made on first use on a persistent
/// object, which keeps the time it was made (AppStartTime, whole seconds).
/// </summary>
public class MainCityGameState : ClientEventDispatcher
{
	/// <summary>The screens of the main city: the one showing now.</summary>
	public class GUIManager
	{
		private MainCityUI mMainCityUI = new MainCityUI();

		public object GetCurrentGUI()
		{
			return mMainCityUI;
		}
	}

	private static MainCityGameState s_Instance;

	public static MainCityGameState Instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("MainCityGameState");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<MainCityGameState>();
			}
			return s_Instance;
		}
	}

	public int AppStartTime;
	public readonly GUIManager UIManager = new GUIManager();
	public ChangeRoleNameResultDelegate mChangeRoleNameDelegate;
	public ChangeRolePicDelegate mChangeRolePicDelegate;

	private string mSentRoleName;
	private int mSentHeroNo;

	void Awake()
	{
		AppStartTime = Mathf.FloorToInt(Time.realtimeSinceStartup);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYCARBON_RESP, OnCarbonResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_DRAGONPROGESS_RESP, OnDragonProgressResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_EXCHANGEGOLDLEFTTIME_RESP, OnExchangeGoldResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_CHANGENAME_RESP, OnChangeNameResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_CHANGEPIC_RESP, OnChangePicResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_USEPROP_RESP, OnPropChangedResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_SALEANYTHING_RESP, OnPropChangedResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_RoleLevelUp_RESP, OnRoleLevelUpResp);
	}

	public void sendCarbon()
	{
		NetUtils.Send(ServerMessage.SERVER_QUERYCARBON_REQ, true);
	}

	public void SendDragonFightInfo()
	{
		NetUtils.Send(ServerMessage.SERVER_DRAGONPROGESS_REQ, true);
	}

	public void SendExchangeDiamond2Gold()
	{
		NetUtils.Send(ServerMessage.SERVER_EXCHANGEGOLDLEFTTIME_REQ, true);
	}

	public void SendChangeRoleName(string roleName)
	{
		mSentRoleName = roleName;
		UpdateNameReq req = new UpdateNameReq();
		req.setRoleName(roleName);
		NetUtils.Send(ServerMessage.SERVER_CHANGENAME_REQ, req, true);
	}

	public void RequireChangeRolePic(int heroNo)
	{
		mSentHeroNo = heroNo;
		ChangePicReq req = new ChangePicReq();
		req.setHeroNo(heroNo);
		NetUtils.Send(ServerMessage.SERVER_CHANGEPIC_REQ, req, true);
	}

	/// <summary>True for a successful result; a lost session logs in again, another code shows its error.</summary>
	private static bool Succeeded(int result)
	{
		if (result == 10008)
		{
			Client.Instance().SendAutoLoginMessage();
		}
		else if (result != 1)
		{
			PromptManager.Instance.Error(result);
		}
		return result == 1;
	}

	private void OnCarbonResp(int messageId, object args)
	{
		QueryCarbonResp resp = (QueryCarbonResp)args;
		if (Succeeded(resp.getResult()))
		{
			RoleDataService.Instance.RoleCarbonData.CarbonIndex = resp.getCarbonIndex();
			RoleDataService.Instance.RoleCarbonData.SubCarbonIndex = resp.getSubCarbonIndex();
		}
	}

	private void OnDragonProgressResp(int messageId, object args)
	{
		QueryDragonProgressResp resp = (QueryDragonProgressResp)args;
		if (Succeeded(resp.getResult()))
		{
			RoleDataService.Instance.DragonLevel = resp.getDragonLevel();
			RoleDataService.Instance.DragonIndex = resp.getDragonIndex();
			RoleDataService.Instance.DragonFlowIndex = resp.getFlowIndex();
			RoleDataService.Instance.DragonLeftTime = resp.getLeftTimes();
		}
	}

	private void OnExchangeGoldResp(int messageId, object args)
	{
		QueryParseGolds2CoinsResp resp = (QueryParseGolds2CoinsResp)args;
		if (Succeeded(resp.getResult()))
		{
			RoleDataService.Instance.GetGold = resp.getProduceCoinNum();
			RoleDataService.Instance.NeedDiamond = resp.getCostGoldNum();
			RoleDataService.Instance.MaxGoldExchangeTime = resp.getMaxTimes();
			RoleDataService.Instance.CurrentGoldExchangeTime = resp.getCurrentTimes();
			DispatchEvent("Event_ReFresh_GoldExchange", new ClientEventArgs());
		}
	}

	private void OnChangeNameResp(int messageId, object args)
	{
		UpdateNameResp resp = (UpdateNameResp)args;
		if (resp.getResult() == 1)
		{
			RoleDataService.Instance.M_RoleData.m_RoleName = mSentRoleName;
		}
		if (mChangeRoleNameDelegate != null)
		{
			mChangeRoleNameDelegate(resp);
		}
	}

	private void OnChangePicResp(int messageId, object args)
	{
		RoleDataService.Instance.M_RoleData.m_IconName = mSentHeroNo.ToString();
		if (mChangeRolePicDelegate != null)
		{
			mChangeRolePicDelegate((ChangePicResp)args);
		}
	}

	/// <summary>The server's level-up push: the role takes its new level and hero level cap, and the popup shows it.</summary>
	private void OnRoleLevelUpResp(int messageId, object args)
	{
		PushRoleLevelUpResp resp = (PushRoleLevelUpResp)args;
		RoleDataService.Instance.M_RoleData.m_Level = resp.getRoleLevelCurrent();
		RoleDataService.Instance.M_RoleData.m_CurHeroLevelLimit = resp.getHeroMaxLevelAfterLevelUp();
		// The stamina and its cap that the level brings: the top bar asks for them again.
		SpiritSpringState.Instance.SendQuerySpiritRequest();
		if (RoleUpgrade.Instance != null)
		{
			RoleUpgrade.Instance.GetResp(resp);
		}
	}

	/// <summary>A prop was used or sold: the props screen rebuilds (data {0}: the selection stays).</summary>
	private void OnPropChangedResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		int result = messageId == ServerMessage.SERVER_USEPROP_RESP ? ((UsePropResp)args).getResult() : ((SaleAnythingResp)args).getResult();
		if (Succeeded(result))
		{
			ClientEventArgs e = new ClientEventArgs();
			e.data = new List<int> { 0 };
			DispatchEvent("Event_ReFresh_Prop", e);
		}
	}

	void OnDestroy()
	{
		Destroy();
	}
}
