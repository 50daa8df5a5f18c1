using UnityEngine;

/// <summary>
/// The equipment panel of the hero info screen, on the always active object "UI_Equipments":
/// RequireShowEquipmentByNo shows one equipment of the hero (icon, quality frame, name,
/// description, the hero level it needs, its attack, guide and health bonuses; -1 = none) and,
/// when the slot's state is "Can" (held and the hero's level suffices), the "ConfirmWearBtn"; when
/// it is "Mix", its EquipMixFormula (the materials held/needed and the coins) and the "MixBtn".
/// Wearing sends 42371 DressEquipReq, merging 42373 EquipFormulaReq; the reply (42372, 42374)
/// stores the hero's new equipment string, tells the hero info screen (RefreshEquip of the slot)
/// and closes the panel. "CloseBtn" closes it.
/// </summary>
public class UIEquipments : UIController
{
	public GameObject mPanel;
	public UISprite mIconSprite;
	public UISprite mFrameSprite;
	public UILabel mNameLabel;
	public UILabel mDescLabel;
	public UILabel mLevelLabel;
	public UILabel mAttackLabel;
	public UILabel mGuideLabel;
	public UILabel mHealthLabel;
	public GameObject mConfirmWearBtn;
	public GameObject mMixBtn;
	public UILabel mMixLabel;

	private UIC_6_HeroInfo mCaller;
	private long mHeroId;
	private int mEquipNo;
	private int mSlot;
	private bool mEventInited;

	public void RequireShowEquipmentByNo(int equipNo, long heroId, UIC_6_HeroInfo caller, int slot)
	{
		if (!mEventInited)
		{
			mEventInited = true;
			InitEvent();
		}
		mEquipNo = equipNo;
		mHeroId = heroId;
		mCaller = caller;
		mSlot = slot;

		EquipItemData data = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo.ToString()];
		mIconSprite.spriteName = data.icon;
		mFrameSprite.spriteName = TaijiTools.EquipmentFrameColorSpriteNames[data.quality - 1];
		mNameLabel.text = LocalizationManager.Instance.GetLocText(data.name);
		mDescLabel.text = LocalizationManager.Instance.GetLocText(data.desc);
		bool levelReached = Client.Instance().Data.TryGetHeroInfoReById(heroId).getHeroLevel() >= data.level;
		mLevelLabel.text = (levelReached ? string.Empty : TaijiTools.ColorRed) + "Lv." + data.level + (levelReached ? string.Empty : TaijiTools.ColorEnd);
		mAttackLabel.text = data.attack == -1 ? string.Empty : "+" + data.attack;
		mGuideLabel.text = data.guide == -1 ? string.Empty : "+" + data.guide;
		mHealthLabel.text = data.health == -1 ? string.Empty : "+" + data.health;
		mConfirmWearBtn.SetActive(caller.equipState[slot] == "Can");
		mMixBtn.SetActive(caller.equipState[slot] == "Mix");
		mMixLabel.text = string.Empty;
		EquipMixFormulaData formula = XMLManager.Instance.EquipMixFormulaXmlClass.GetEquipMixFormulaItemData(equipNo.ToString());
		if (caller.equipState[slot] == "Mix" && formula != null)
		{
			for (int i = 0; i < formula.mEquipNos.Count; i++)
			{
				EquipInfoRe held = Client.Instance().Data.EquipInfoList.Find(e => e.getEquipNo() == formula.mEquipNos[i]);
				mMixLabel.text += LocalizationManager.Instance.GetLocText(XMLManager.Instance.EquipXmlClass.EquipDict[formula.mEquipNos[i].ToString()].name)
					+ " " + (held == null ? 0 : held.getCount()) + "/" + formula.mRequireNums[i] + "\n";
			}
			mMixLabel.text += formula.mCost;
		}
		mPanel.SetActive(true);
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInEquipmentsUI();
		}
	}

	protected override void ClickEvent(GameObject sender)
	{
		if (sender.name == "ConfirmWearBtn")
		{
			Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_DRESSEQUIP_RESP, OnDressEquipResp);
			PromptManager.Instance.ShowConnectToServer();
			DressEquipReq req = new DressEquipReq();
			req.setHeroId(mHeroId);
			req.setEquipNo(mEquipNo);
			NetUtils.Send(ServerMessage.SERVER_DRESSEQUIP_REQ, req, true);
		}
		else if (sender.name == "MixBtn")
		{
			Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_EQUIPFORMULA_RESP, OnMixResp);
			PromptManager.Instance.ShowConnectToServer();
			EquipFormulaReq req = new EquipFormulaReq();
			req.setHeroId(mHeroId);
			req.setEquipNo(mEquipNo);
			NetUtils.Send(ServerMessage.SERVER_EQUIPFORMULA_REQ, req, true);
		}
		else if (sender.name == "CloseBtn")
		{
			Close();
		}
	}

	private void OnDressEquipResp(int messageId, object args)
	{
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_DRESSEQUIP_RESP);
		DressEquipResp resp = (DressEquipResp)args;
		Changed(resp.getResult(), resp.getHeroId(), resp.getEquips());
	}

	private void OnMixResp(int messageId, object args)
	{
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_EQUIPFORMULA_RESP);
		EquipFormulaResp resp = (EquipFormulaResp)args;
		Changed(resp.getResult(), resp.getHeroId(), resp.getEquips());
	}

	/// <summary>A wear or merge answered: the hero's slots as the server has them now.</summary>
	private void Changed(int result, long heroId, string equips)
	{
		PromptManager.Instance.HideConnectToServer();
		if (result == 10008)
		{
			Client.Instance().SendAutoLoginMessage();
			return;
		}
		if (result != 1)
		{
			PromptManager.Instance.Error(result);
			return;
		}
		Client.Instance().Data.TryGetHeroInfoReById(heroId).setEquips(equips);
		Close();
		mCaller.RefreshEquip(mSlot);
	}

	private void Close()
	{
		mPanel.SetActive(false);
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowWhileExitEquipmentsUI();
		}
	}

	public override void ClearUIReferences()
	{
		mPanel = null;
		mCaller = null;
		mIconSprite = null;
		mFrameSprite = null;
		mNameLabel = null;
		mDescLabel = null;
		mLevelLabel = null;
		mAttackLabel = null;
		mGuideLabel = null;
		mHealthLabel = null;
		mConfirmWearBtn = null;
		mMixBtn = null;
		mMixLabel = null;
	}
}
