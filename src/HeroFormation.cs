/*
 * Runs the formation screen where heroes are picked before a fight. ShowHeroFormationByFightType
 * records the fight context, loads the saved formation for the role and fight type, and fills both
 * the selection list and the formation area from it. With NPC help, the helper hero replaces the
 * saved formation. NotifyOnClick handles the close and enter buttons. Closing clears both areas
 * and hides the root. Entering is locked for six seconds, checked against the client data, and
 * then sent: as a match request for fight type 4, or through FightProxy for the rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroFormation : NotifyOnClickRoot
{
	public	GameObject	UIROOT;
	
	public HFHeroSelections mSelections;

	public GameObject closeButton;

	

    public HFHeroFormationInfo mFormationInfo;
	
	public int mCurrentFightType = -1;
	public int m_buttonFalg = 0;
    public int mCurrentCarbonIndex;
    public int mCurrentSubIndex;
 
    private float mIgnoreEnterRequestDuration = 6f;
    private bool mIgnoreEnterRequest;

	/// <summary>
	/// Links the two child areas back to this screen so their callbacks can reach it.
	/// </summary>
	void Awake()
    {
        FightProxy.Instance.HeroFormationUI = this;
        mSelections.mHost = this;
        mFormationInfo.mHost = this;
    }
	
	public	void ShowHeroFormationByFightType(int carbonIndex, int subIndex, int fightType)
	{
        if (FightProxy.Instance.HeroFormationUI == null)
        {
            FightProxy.Instance.HeroFormationUI = this;
        }
 
        m_buttonFalg = 0;
        mCurrentFightType = fightType;
        mCurrentCarbonIndex = carbonIndex;
        mCurrentSubIndex = subIndex;
 
        UIROOT.SetActive(true);
 
        // HP and MP bars, and with them the dead look in the list, appear only for fight type 3.
        bool showHpMpBars = fightType == 3;
 
        List<long> defaultFormation = HeroFormationRW.ReadFormation(RoleDataService.Instance.M_RoleData.m_RoleUID, mCurrentFightType);
		// With NPC help the saved formation is dropped and the list holds only the helper hero's
		// id, while the picker starts with nothing marked.
		if (Client.Instance().Data.NPCHelp)defaultFormation.Clear ();

		if(Client.Instance().Data.NPCHelp){

			defaultFormation.Add(Client.Instance().Data.OutNPCHelpHeroInfoRe.getHeroId());		
			
		}
        if (mSelections != null)
        {
			if(Client.Instance().Data.NPCHelp){
				mSelections.InitHeroSelections(new List<long>(), showHpMpBars);
			}else{
				mSelections.InitHeroSelections(defaultFormation, showHpMpBars);
			}
		
        }

        if (mFormationInfo != null)
        {
            if (Client.Instance().Data.NPCHelp)
            {
                mFormationInfo.InitNPCHelpFormationWithHeroIds(defaultFormation);
            }
            else
            {
                mFormationInfo.InitFormationWithHeroIds(defaultFormation);
            }
        }

        if (UserGuide.Instance.SUBCARBON != null)
        {
            UserGuide.Instance.SUBCARBON.CheckUserGuide();
        }
	}

    private void ReleaseEnterRequest()
    {
        mIgnoreEnterRequest = false;
    }
	public void setButtonFalg(int flag)
	{
		m_buttonFalg =flag;
	}
    public override void NotifyOnClick(GameObject sender)
    {
		if (mCurrentFightType == 4)///天境之巅
		{
			closeButton.collider.enabled = true;

			// Ids are joined with a trailing comma, e.g. "101,205,". A null entry discards the ids
			// gathered so far, so only the ids after the last null are sent.
			string newFormations="";
			foreach (QueryHeroInfoRe quer in Client.Instance().Data.OutHeroInfoList)
			{
				if (quer !=null)
				{
				newFormations += quer.getHeroId() + ",";

				}
				else{
					newFormations = "";
				}
			}

			if (sender.name.Contains("EnterBtn"))
			{
				// Once an enter click passes, further enter clicks are ignored until
				// ReleaseEnterRequest runs six seconds later, even if the check below rejects this
				// one.
				if (!mIgnoreEnterRequest)
				{
					mIgnoreEnterRequest = true;
					Invoke("ReleaseEnterRequest", mIgnoreEnterRequestDuration);
				}
				else
				{
					return;
				}
				int kuangResult = mSelections.mClientData.IsOutHeroInfoListValid(mCurrentFightType == 4);
				// Only codes 1 and 4 stop the request here; 0 and any other code go on to send.
				switch (kuangResult)
				{
					case 0:
						break;
					case 1:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-6"), false, null);
						return;
					case 4:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-3"), false, null);//当只剩一张好感卡时
						return;
					default:
						break;
				}

				SpanMatchReq req = new SpanMatchReq();
				req.setHeroIds(newFormations);
				
				req.setMatchFlag(1);
				
				NetUtils.Send(45137, req, true);
				sender.transform.FindChild("Label").GetComponent<UILabel>().text = "开始匹配";//改变按钮文字
				Client.Instance().Data.NPCHelp = false;

			}
			

			if (sender.name.Contains("CloseBtn"))
			{

				Client.Instance().Data.NPCHelp = false;
				if (mSelections != null)
				{
					mSelections.ClearAllSelections();
				}
				
				if (mFormationInfo != null)
				{
					mFormationInfo.ClearFormationInfo();
				}
				
				UIROOT.gameObject.SetActive(false);
			}
		}
		else//以前的功能正常显示
		{
			if (sender.name.Contains("CloseBtn"))
			{
				Client.Instance().Data.NPCHelp = false;

				if (mSelections != null)
				{
					mSelections.ClearAllSelections();
				}
				
				if (mFormationInfo != null)
				{
					mFormationInfo.ClearFormationInfo();
				}
				
				UIROOT.gameObject.SetActive(false);
				
			}
			else if (sender.name.Contains("EnterBtn"))
			{
				if (!mIgnoreEnterRequest)
				{
					mIgnoreEnterRequest = true;
					Invoke("ReleaseEnterRequest", mIgnoreEnterRequestDuration);
				}
				else
				{
					return;
				}

				// Here only code 0 goes on; every other code returns, with a prompt for codes 1 to
				// 4.
				int checkResult = mSelections.mClientData.IsOutHeroInfoListValid(mCurrentFightType == 3);
				switch (checkResult)
				{
					case 0:
						break;
					case 1:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-6"), false, null);
						return;
					case 2:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-5"), false, null);
						return ;
					case 3:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-1"), false, null);
						return ;
					case 4:
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-3"), false, null);//当只剩一张好感卡时
						return;
					default:
						return;
				}
				// The stored formation text is sent as saved, which is the JSON array written by
				// HeroFormationRW.WriteFormation.
				string newFormations = HeroFormationRW.ReadFormationInStringFormat(RoleDataService.Instance.M_RoleData.m_RoleUID, mCurrentFightType);
				FightProxy.Instance.RealSend(mCurrentCarbonIndex, mCurrentSubIndex, mCurrentFightType, newFormations);
			}
			
		}

    }
	

}
