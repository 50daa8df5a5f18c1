using UnityEngine;

/// <summary>
/// The equipment panel of the hero info screen, on the always active object "UI_Equipments":
/// RequireShowEquipmentByNo shows one equipment of the hero (icon, quality frame, name,
/// description, the hero level it needs, its attack, guide and health bonuses; -1 = none) and,
/// when the slot's state is "Can" (held and the hero's level suffices), the "ConfirmWearBtn".
/// Wearing sends 42371 DressEquipReq; the reply (42372) stores the hero's new equipment string,
/// tells the hero info screen (RefreshEquip of the slot) and closes the panel. "CloseBtn" closes it.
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
		else if (sender.name == "CloseBtn")
		{
			Close();
		}
	}

	private void OnDressEquipResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_DRESSEQUIP_RESP);
		DressEquipResp resp = (DressEquipResp)args;
		int result = resp.getResult();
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
		Client.Instance().Data.TryGetHeroInfoReById(resp.getHeroId()).setEquips(resp.getEquips());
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
	}
}
