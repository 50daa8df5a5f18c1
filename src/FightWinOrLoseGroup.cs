/*
 * Runs the end-of-fight flow. IsWinner records the result and calls SendFightEndMessageToServer,
 * which packs battle stats into message 45059. InitMessage must run first so that reply 45060
 * reaches ServerEndFightResp, which stores the reply in Resp and routes it by fight type: to
 * InfiniteBattleUI rewards, the arena summary, a story plot, or HandleAudioAndCheckStars.
 * HandleAudioAndCheckStars plays a sound and, two seconds later, fills the reward panel and slides
 * it in. FightEndResp stays false between the send and the reply, so a reconnect resends the
 * request. Button clicks on the panel tear down fight state and load the sub-carbon scene or the
 * main city.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightWinOrLoseGroup : NotifyOnClickRoot
{
	public AudioSource Sound_Win;

	public AudioSource Sound_Lose;

	/// <summary>
	/// Set by the first accepted reply. Any later reply returns right after setting FightEndResp.
	/// </summary>
	private bool m_bHasReceivedEndFightResp;

	/// <summary>
	/// False from the moment a request is sent until a reply other than 10008 arrives.
	/// OnReConnectSuccess resends the request while it is false.
	/// </summary>
	public bool FightEndResp = true;

	public GameObject[] Items;

	public GameObject Stage_1;

	public GameObject[] MoveObjects;

	/// <summary>
	/// Latched by IsWinner so that a repeated call is ignored. It also gates FrameCount.
	/// </summary>
	private bool isOn;

	public int FrameCount;

	/// <summary>
	/// Counters ticked by HandleStepOptions. Each one is dropped once it reports that it is done.
	/// </summary>
	private List<StepOption> StepOptions = new List<StepOption>();

	/// <summary>
	/// Delay between HandleStepOptions runs. IsWinner replaces it with Time.fixedDeltaTime.
	/// </summary>
	private float duration = 1f;

	/// <summary>
	/// False while the panel slides in, so BtnAgain, BtnBack and BtnContinue do nothing until
	/// UIInPosition runs.
	/// </summary>
	private bool enableTabButtons = true;

	public bool isWinner;

	/// <summary>
	/// The last server reply. FillWinnerData and FillCommonData read from it, so a reply must have
	/// arrived before they run.
	/// </summary>
	private SendFightEndResp Resp;

	/// <summary>
	/// Click lock set by NotifyOnClick and cleared by ResetClickState.
	/// </summary>
	public bool mHasClicked;

	public BattleUpgrageInfo mBattleUpgradeInfo;

	public GameObject[] UserGuideHiglightBtns;

	public AcquisitionStarConditio StarConditio;

	/// <summary>
	/// NGUI color tags used by ColoredFormat. Index 0 or 1 opens a color and index 2 closes it.
	/// </summary>
	public string[] COLOR = new string[3] { "[b9271d]", "[0f5b00]", "[-]" };

	private Vector3[][] ArrowPos = new Vector3[4][]
	{
		new Vector3[2]
		{
			new Vector3(-491f, 483f, 0f),
			new Vector3(-260f, 320f, 0f)
		},
		new Vector3[2]
		{
			new Vector3(396f, 507f, 0f),
			new Vector3(260f, 320f, 0f)
		},
		new Vector3[2]
		{
			new Vector3(-360f, -300f, 0f),
			new Vector3(-270f, -330f, 0f)
		},
		new Vector3[2]
		{
			new Vector3(560f, -492f, 0f),
			new Vector3(270f, -330f, 0f)
		}
	};

	public GameObject LoseInfo;

	public GameObject WinInfo;

	public FRDropInfoShow mDropInfoShow;

	public FRUIShow mUIShow;

	public UISprite mBGSprite;

	public GameObject[] ButtonsGroup;

	/// <summary>
	/// Clears the reference fields when the object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		UserGuideHiglightBtns = null;
		Sound_Win = null;
		Sound_Lose = null;
		Items = null;
		Stage_1 = null;
		MoveObjects = null;
		Resp = null;
		mBattleUpgradeInfo = null;
		UserGuideHiglightBtns = null;
		StarConditio = null;
		LoseInfo = null;
		WinInfo = null;
		mDropInfoShow = null;
		mUIShow = null;
		mBGSprite = null;
	}

	private void Start()
	{
		mHasClicked = false;
	}

	public void InitMessage()
	{
		// Registers ServerEndFightResp for reply 45060 and the reconnect handler. Call this before
		// any request is sent.
		Client.NetMessageDispather.addEventListener(45060, ServerEndFightResp);
		MainCityGameState.Instance.AddEventListener("ReConnectedSuccess", OnReConnectSuccess);
	}

	/// <summary>
	/// After a reconnect, resends the end-of-fight request if no reply was handled for the last
	/// one. It first marks the fight as over on the enemy manager.
	/// </summary>
	private void OnReConnectSuccess(object sender, ClientEventArgs cea)
	{
		if (!FightEndResp)
		{
			EnemyItemManager.m_Instence.fighOver = true;
			SendFightEndMessageToServer();
		}
	}

	/// <summary>
	/// Only the first call acts, because isOn latches. It sends the result, then starts the
	/// HandleStepOptions loop at one run per physics step.
	/// </summary>
	public void IsWinner(bool pIsWinner)
	{
		if (!isOn)
		{
			isWinner = pIsWinner;
			base.gameObject.SetActive(true);
			SendFightEndMessageToServer();
			isOn = true;
			duration = Time.fixedDeltaTime;
			HandleStepOptions();
		}
	}

	/// <summary>
	/// Common stats come from DDPLogic. The kill count sums the values in DieEnemy; for example,
	/// {7:2, 9:3} gives 5. Type-specific fields follow. On a win, local progress indices are
	/// advanced before any reply arrives. FightEndResp is cleared until ServerEndFightResp handles
	/// a reply.
	/// </summary>
	private void SendFightEndMessageToServer()
	{
		base.gameObject.SetActive(true);
		Stage_1.SetActive(false);
		SendFightEndReq sendFightEndReq = new SendFightEndReq();
		sendFightEndReq.setFightResult((byte)(isWinner ? 1 : 0));
		sendFightEndReq.setDisappearSoldierNum(DDPLogic.s_Instance.CancelBallNum);
		sendFightEndReq.setReleaseSkillNum((short)DDPLogic.s_Instance.BigSkillNum);
		sendFightEndReq.setFiveLinkNum(DDPLogic.s_Instance.FiveCancelNum);
		sendFightEndReq.setFourLinkNum(DDPLogic.s_Instance.FourCancelNum);
		sendFightEndReq.setMaxCombo(DDPLogic.s_Instance.MaxCancelCombo);
		int num = 0;
		foreach (int key in EnemyItemManager.m_Instence.DieEnemy.Keys)
		{
			num += EnemyItemManager.m_Instence.DieEnemy[key];
		}
		sendFightEndReq.setKillMonsterNum(num);
		Debug.LogError("胜利失败：" + ((!isWinner) ? 0 : 1));
		Debug.LogError("消除士兵：" + DDPLogic.s_Instance.CancelBallNum);
		Debug.LogError("释放技能次数：" + DDPLogic.s_Instance.BigSkillNum);
		Debug.LogError("四连消次数：" + DDPLogic.s_Instance.FourCancelNum);
		Debug.LogError("五连消次数：" + DDPLogic.s_Instance.FiveCancelNum);
		Debug.LogError("最大combo连消次数：" + DDPLogic.s_Instance.MaxCancelCombo);
		Debug.LogError("击杀怪物数：" + num);
		// Type 2 reports only the last two waves. The highest key in WaveEnemy is taken as the
		// last wave. If that key is 1 or lower, both dictionaries stay null and an empty list is
		// sent.
		if (FightProxy.Instance.FightType == 2)
		{
			Dictionary<int, Dictionary<int, string>> waveEnemy = FightProxy.Instance.WaveEnemy;
			int num2 = -1;
			foreach (int key2 in waveEnemy.Keys)
			{
				if (key2 > num2)
				{
					num2 = key2;
				}
			}
			Dictionary<int, string> dictionary = null;
			Dictionary<int, string> dictionary2 = null;
			if (num2 > 1)
			{
				dictionary = waveEnemy[num2 - 1];
				dictionary2 = waveEnemy[num2];
			}
			string text = string.Empty;
			if (dictionary != null)
			{
				foreach (int item in dictionary.Keys)
				{
					// Each entry is wave:key:text after the first underscore. For example, key 3
					// with value m_105 in wave 4 adds 4:3:105,.
					text = text + (num2 - 1) + ":" + item + ":" + dictionary[item].Split('_')[1] + ",";
				}
			}
			if (dictionary2 != null)
			{
				foreach (int item2 in dictionary2.Keys)
				{
					text = text + num2 + ":" + item2 + ":" + dictionary2[item2].Split('_')[1] + ",";
				}
			}
			sendFightEndReq.setBekillMonsterList(text);
		}
		else if (FightProxy.Instance.FightType == 1 || FightProxy.Instance.FightType == 4)
		{
			List<QueryHeroInfoRe> outHeroInfoList = Client.Instance().Data.OutHeroInfoList;
			string text2 = string.Empty;
			// Hero info is written only when exactly four heroes are out; otherwise an empty
			// string is sent. Each hero adds id_hp_mp, using the same index into MCurrentHp and
			// MCurrentMp.
			if (outHeroInfoList.Count == 4)
			{
				for (int i = 0; i < 4; i++)
				{
					text2 = text2 + outHeroInfoList[i].getHeroId() + "_" + FightDataService.Instance.MCurrentHp[i] + "_" + FightDataService.Instance.MCurrentMp[i] + ",";
				}
			}
			sendFightEndReq.setFightHeroInfo(text2);
			string text3 = string.Empty;
			// One key:count entry per DieEnemy entry, for example 7:2,9:3,.
			foreach (int key3 in EnemyItemManager.m_Instence.DieEnemy.Keys)
			{
				text3 = text3 + key3 + ":" + EnemyItemManager.m_Instence.DieEnemy[key3] + ",";
			}
			sendFightEndReq.setBekillMonsterList(text3);
		}
		else if (FightProxy.Instance.FightType == 3)
		{
			List<QueryHeroInfoRe> outHeroInfoList2 = Client.Instance().Data.OutHeroInfoList;
			string text4 = string.Empty;
			// One entry per hero out (the tower lets fewer than four go).
			for (int j = 0; j < outHeroInfoList2.Count; j++)
			{
				text4 = text4 + outHeroInfoList2[j].getHeroId() + "_" + FightDataService.Instance.MCurrentHp[j] + "_" + FightDataService.Instance.MCurrentMp[j] + ",";
			}
			sendFightEndReq.setFightHeroInfo(text4);
			string text5 = string.Empty;
			foreach (int key4 in EnemyItemManager.m_Instence.DieEnemy.Keys)
			{
				text5 = text5 + key4 + ":" + EnemyItemManager.m_Instence.DieEnemy[key4] + ",";
			}
			Debug.LogError(text5);
			sendFightEndReq.setBekillMonsterList(text5);
			// Writes the reported end-of-fight HP and MP back into the out-hero list, so later
			// reads of the list see these values.
			for (int k = 0; k < outHeroInfoList2.Count; k++)
			{
				outHeroInfoList2[k].setHp(FightDataService.Instance.MCurrentHp[k]);
				outHeroInfoList2[k].setMp((int)FightDataService.Instance.MCurrentMp[k]);
			}
		}
		if (isWinner)
		{
			// Advances carbon progress only when the cleared stage is the furthest one reached.
			// Sub-index 25 rolls over: clearing carbon 2 sub 25 gives carbon 3 sub 1, while
			// clearing sub 4 gives sub 5.
			if (FightProxy.Instance.FightType == 1 && RoleDataService.Instance.clickCarbonIndex == RoleDataService.Instance.RoleCarbonData.CarbonIndex && RoleDataService.Instance.clickSubIndex == RoleDataService.Instance.RoleCarbonData.SubCarbonIndex)
			{
				if (RoleDataService.Instance.clickSubIndex == 25)
				{
					RoleDataService.Instance.RoleCarbonData.CarbonIndex++;
					RoleDataService.Instance.RoleCarbonData.SubCarbonIndex = 1;
				}
				else
				{
					Debug.LogError(RoleDataService.Instance.RoleCarbonData.SubCarbonIndex);
					RoleDataService.Instance.RoleCarbonData.SubCarbonIndex = RoleDataService.Instance.clickSubIndex + 1;
				}
			}
			// Dragon progress moves to one past the clicked index, but only while it is below 16.
			if (FightProxy.Instance.FightType == 3 && RoleDataService.Instance.DragonIndex < 16)
			{
				RoleDataService.Instance.DragonIndex = RoleDataService.Instance.DragonClickIndex + 1;
			}
		}
		Debug.LogError("发送战斗结束请求" + isWinner);
		// Shows the connecting prompt. ServerEndFightResp hides it when it handles a non-10008
		// reply.
		PromptManager.Instance.ShowConnectToServer();
		FightEndResp = false;
		NetUtils.Send(45059, sendFightEndReq, true);
	}

	/// <summary>
	/// Stops the scene audio and plays the win or lose clip at the saved volume, if that clip is
	/// assigned. Then schedules ShowRewardUI two seconds later.
	/// </summary>
	private void HandleAudioAndCheckStars()
	{
		SceneAudioManager.Instance.StopAudio();
		if (isWinner)
		{
			if (!(Sound_Win == null))
			{
				Sound_Win.volume = PlayerPrefsManager.Instance.GetSoundVoume();
				Sound_Win.Play();
			}
		}
		else if (!(Sound_Lose == null))
		{
			Sound_Lose.volume = PlayerPrefsManager.Instance.GetSoundVoume();
			Sound_Lose.Play();
		}
		Invoke("ShowRewardUI", 2f);
	}

	/// <summary>
	/// Fills the panel for the outcome and places MoveObjects[0] above the screen at y 900. It then
	/// tweens the panel into place over 0.3 s. The buttons stay disabled until the tween calls
	/// UIInPosition on this object.
	/// </summary>
	private void ShowRewardUI()
	{
		if (mBGSprite != null)
		{
			mBGSprite.enabled = true;
		}
		Stage_1.SetActive(true);
		if (isWinner)
		{
			FillWinnerData();
		}
		else
		{
			FillLoserData();
		}
		FillCommonData();
		MoveObjects[0].transform.localPosition = new Vector3(0f, 900f, 0f);
		enableTabButtons = false;
		MoveObjects[0].SetActive(true);
		iTween.MoveTo(MoveObjects[0], iTween.Hash("time", 0.3f, "position", new Vector3(0f, -53f, -970f), "oncomplete", "UIInPosition", "oncompletetarget", base.gameObject));
		if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
		{
			UserGuide.Instance.FIGHT.ActiveMarsk();
		}
	}

	/// <summary>
	/// Tween completion. Re-enables the buttons; on a win it runs the star animation and the role
	/// upgrade check. It also advances the first-fight guide when that guide is due.
	/// </summary>
	private void UIInPosition()
	{
		enableTabButtons = true;
		if (isWinner && mUIShow != null)
		{
			mUIShow.ShowStarOneByOne();
		}
		if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
		{
			UserGuide.Instance.FIGHT.ShowS5();
		}
		if (isWinner)
		{
			RoleUpgrade.Instance.Check();
		}
	}

	private void OnClick()
	{
		if (isOn)
		{
		}
	}

	private void SubCarbonLoadCompleted()
	{
		SwitchLevel.Instance.Switch("CarbonSub_" + RoleDataService.Instance.clickCarbonIndex);
	}

	/// <summary>
	/// Restores the normal time scale and stops the HandleStepOptions loop. It is called when
	/// leaving for the sub-carbon scene.
	/// </summary>
	private void OnDestroyX()
	{
		Time.timeScale = 1f;
		if (IsInvoking("HandleStepOptions"))
		{
			CancelInvoke("HandleStepOptions");
		}
	}

	/// <summary>
	/// Ticks each StepOption, walking backward so that RemoveAt never shifts an element not yet
	/// visited. It then reschedules itself, so it repeats until OnDestroyX cancels it.
	/// </summary>
	private void HandleStepOptions()
	{
		int count = StepOptions.Count;
		for (int num = count - 1; num >= 0; num--)
		{
			if (StepOptions[num].HandleStepOption())
			{
				StepOptions.RemoveAt(num);
			}
		}
		Invoke("HandleStepOptions", duration);
	}

	private void FixedUpdate()
	{
		if (isOn)
		{
			FrameCount++;
		}
	}

	private void FillLoserData()
	{
		WinInfo.SetActive(isWinner);
		LoseInfo.SetActive(!isWinner);
		SetButtons(1, 0);
	}

	/// <summary>
	/// Needs Resp to be set, because drops, stars and button states all come from the reply.
	/// </summary>
	private void FillWinnerData()
	{
		WinInfo.SetActive(isWinner);
		LoseInfo.SetActive(!isWinner);
		if (mDropInfoShow != null)
		{
			mDropInfoShow.InitDropItems(Resp.getDropItemReList());
		}
		if (mUIShow != null)
		{
			mUIShow.SetStarNum(Resp.getCurrentFightStar());
		}
		SetButtons(Resp.getFightAgainStatus(), Resp.getFightNextStatus());
	}

	/// <summary>
	/// Shows the role icon, name, level and exp before and after the fight, plus coins. The icon is
	/// skipped when the icon name has no HeroRes entry. This runs on both wins and losses and
	/// always reads Resp.
	/// </summary>
	private void FillCommonData()
	{
		if (mUIShow != null)
		{
			HeroResData roleResData;
			XMLManager.Instance.HeroResXmlClass.HeroResDict.TryGetValue(RoleDataService.Instance.M_RoleData.m_IconName, out roleResData);
			if (roleResData != null)
			{
				mUIShow.ShowRoleIcon(roleResData.IPSN);
			}
			mUIShow.ShowRoleName(RoleDataService.Instance.M_RoleData.m_RoleName);
			mUIShow.ShowRoleLevel(Resp.getRoleLevelBeforeFight(), Resp.getRoleLevelAfterFight());
			mUIShow.ShowRoleExp(Resp.getRoleExpPercentBeforeFight(), Resp.getRoleExpPercentAfterFight(), Resp.getDropExp());
			mUIShow.ShowRolePlusCoin(Resp.getDropCoin());
		}
	}

	/// <summary>
	/// Used by the first-fight guide to show the result later from the reply stored in Client data.
	/// It mirrors the routing in ServerEndFightResp but has no plot step. On a loss, Resp keeps the
	/// value ServerEndFightResp set.
	/// </summary>
	public void UserGuideNeedShowResult()
	{
		SendFightEndResp fightEndResp = Client.Instance().Data.FightEndResp;
		if (fightEndResp.getFightType() == 2)
		{
			Client.Instance().Data.InfiniteBattleUI.ShowFinalRewards(fightEndResp);
		}
		else if (fightEndResp.getFightResult() == 1)
		{
			isWinner = true;
			Resp = fightEndResp;
			HandleAudioAndCheckStars();
		}
		else
		{
			isWinner = false;
			HandleAudioAndCheckStars();
		}
	}

	/// <summary>
	/// Handles reply 45060. Result 10008 triggers auto-login and returns with FightEndResp still
	/// false, so a reconnect resends the request. Otherwise the first reply clears fight state and
	/// routes by result and fight type. Any later reply only sets FightEndResp and returns.
	/// </summary>
	private void ServerEndFightResp(int messageId, object args)
	{
		if (((SendFightEndResp)args).getResult() == 10008)
		{
			Client.Instance().SendAutoLoginMessage();
			return;
		}
		FightEndResp = true;
		if (!m_bHasReceivedEndFightResp)
		{
			m_bHasReceivedEndFightResp = true;
		}
		else
		{
			if (m_bHasReceivedEndFightResp)
			{
				return;
			}
		}
		Client.Instance().Data.OutHeroInfoList.Clear();
		FightProxy.Instance.FightCancelType = 1;
		RoleDataService.Instance.Fighting = false;
		PromptManager.Instance.HideConnectToServer();
		SendFightEndResp sendFightEndResp = (SendFightEndResp)args;
		Resp = sendFightEndResp;
		int result = sendFightEndResp.getResult();
		Debug.LogError("收到战斗结束消息" + result);
		// Result 1 means success. Any other code shows an error and returns to the main city.
		if (result == 1)
		{
			EndConnectiongTimeCounter();
			FightDataService.Instance.RemoveDelegate();
			Debug.LogError("战斗类型：" + sendFightEndResp.getFightType());
			// A star value of -1 is not recorded.
			if (sendFightEndResp.getFightType() == 1 && Resp.getCurrentFightStar() != -1)
			{
				CarbonStarManager.Instance.StarNumPlusByCarbonIndex(RoleDataService.Instance.clickCarbonIndex, RoleDataService.Instance.clickSubIndex, Resp.getCurrentFightStar());
			}
			// During the first-fight guide, the reply is kept in Client data and the guide later
			// calls UserGuideNeedShowResult.
			if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
			{
				Client.Instance().Data.FightEndResp = sendFightEndResp;
				UserGuide.Instance.FIGHT.ShowS4();
			}
			else if (sendFightEndResp.getFightType() == 2)
			{
				Client.Instance().Data.InfiniteBattleUI.ShowFinalRewards(sendFightEndResp);
			}
			else
			{
				// Arena fights hand their ranks and gold to TopHpInfoManager and skip this panel
				// entirely.
				if (sendFightEndResp.getFightType() == 4)
				{
					bool isWin = ((sendFightEndResp.getFightResult() == 1) ? true : false);
					Debug.LogError("竞技场关战斗结果" + isWin);
					int currStage = sendFightEndResp.getCurrStage();
					int currStageRank = sendFightEndResp.getCurrStageRank();
					int beforeStage = sendFightEndResp.getBeforeStage();
					int beforestageRank = sendFightEndResp.getBeforestageRank();
					int dropGold = sendFightEndResp.getDropGold();
					TopHpInfoManager.Instance.SetArenaOver(isWin, currStage, currStageRank, beforeStage, beforestageRank, dropGold);
					return;
				}
				Debug.LogError("普通关战斗结果" + sendFightEndResp.getFightResult());
				if (sendFightEndResp.getFightResult() == 1)
				{
					Client.Instance().Data.FightEndResp = sendFightEndResp;
					isWinner = true;
					Resp = sendFightEndResp;
					if (sendFightEndResp.getFightType() == 1)
					{
						// Plot ids are 4100, plus 25 for each carbon before the current one, plus
						// the sub index; carbon 2 sub 3 gives 4128. If a plot is triggered, the
						// fight scene is cleared and the result waits for the EndPlot callback.
						// Otherwise the result shows at once.
						int plotId = 4100 + (RoleDataService.Instance.clickCarbonIndex - 1) * 25 + RoleDataService.Instance.clickSubIndex;
						if (PlotManager.Instance.PlotTrigger(plotId, EndPlot))
						{
							FightClearObject._self.ClearObject();
							DDPLogic.s_Instance.soldierVisible();
							DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
							Debug.Log("加入剧情" + plotId);
						}
						else
						{
							HandleAudioAndCheckStars();
						}
					}
					else
					{
						HandleAudioAndCheckStars();
					}
				}
				else
				{
					isWinner = false;
					HandleAudioAndCheckStars();
				}
			}
		}
		else if (result == 10008)
		{
			Client.Instance().SendAutoLoginMessage();
		}
		else
		{
			PromptManager.Instance.Error(result);
			SwitchLevel.Instance.Switch("MainCity");
		}
	}

	private void EndPlot(int plotId)
	{
		// The Unity null check skips the result if this object was destroyed before the callback.
		if (this != null)
		{
			HandleAudioAndCheckStars();
		}
	}

	/// <summary>
	/// Routes panel clicks by a substring of the sender's name. Each click locks further clicks
	/// until ResetClickState runs, scheduled 1 s times the time scale later. NAgain and NContinue
	/// show the refusal status from the stored reply as an error. The Btn buttons need
	/// enableTabButtons, and BtnBack acts only for fight types 1 and 3.
	/// </summary>
	public override void NotifyOnClick(GameObject sender)
	{
		if (!mHasClicked)
		{
			base.NotifyOnClick(sender);
			mHasClicked = true;
			Invoke("ResetClickState", 1f * Time.timeScale);
			if (sender.name.Contains("NAgain"))
			{
				PromptManager.Instance.Error(Client.Instance().Data.FightEndResp.getFightAgainStatus());
			}
			else if (sender.name.Contains("NContinue"))
			{
				PromptManager.Instance.Error(Client.Instance().Data.FightEndResp.getFightNextStatus());
			}
			else if (sender.name.Contains("BtnAgain"))
			{
				if (enableTabButtons)
				{
					SwitchToCarbonSubSceneWithOption(1);
				}
			}
			else if (sender.name.Contains("BtnBack"))
			{
				if (enableTabButtons)
				{
					if (FightProxy.Instance.FightType == 1)
					{
						SwitchToCarbonSubSceneWithOption(0);
					}
					else if (FightProxy.Instance.FightType == 3)
					{
						SwitchLevel.Instance.Switch("DragonFight");
					}
				}
			}
			else if (sender.name.Contains("BtnContinue"))
			{
				if (enableTabButtons)
				{
					SwitchToCarbonSubSceneWithOption(2);
				}
			}
			else if (sender.name.Contains("B-BtnHeros"))
			{
				SwitchToHeros();
			}
		}
	}

	/// <summary>
	/// Tears down the fight singletons and unloads unused assets. It then records the win flag and
	/// the option (0 from BtnBack, 1 from BtnAgain, 2 from BtnContinue). The preloader callback
	/// then switches to CarbonSub_ plus the clicked carbon index.
	/// </summary>
	public void SwitchToCarbonSubSceneWithOption(int option)
	{
		if (DDPLogic.s_Instance != null)
		{
			DDPLogic.s_Instance.soldierResClear();
		}
		if (FightSoundManager.Instance != null)
		{
			FightSoundManager.Instance.Clear();
		}
		if (PauseManager.Instance != null)
		{
			PauseManager.Instance.Clear();
		}
		if (EnemyItemManager.m_Instence != null)
		{
			EnemyItemManager.m_Instence.enemyClear();
		}
		RoleDataService.Instance.FightSwitchType = 0;
		if (ObjectPool.Instance != null)
		{
			ObjectPool.Instance.manualClear();
		}
		Resources.UnloadUnusedAssets();
		if (isWinner)
		{
			RoleDataService.Instance.FightIsWin = 1;
		}
		else
		{
			RoleDataService.Instance.FightIsWin = 0;
		}
		RoleDataService.Instance.FightEndOption = option;
		if (SubCarbonPreloadManager.Instance != null)
		{
			SubCarbonPreloadManager.Instance.StartLoad(SubCarbonLoadCompleted);
		}
		OnDestroyX();
	}

	private void ResetClickState()
	{
		mHasClicked = false;
	}

	private void SwitchToHeros()
	{
		// Sets the tab the main city opens on.
		Client.Instance().Data.DefaultTab = UIC_0_Common.Tabs.HeroGroup;
		SwitchToMainCity();
	}

	/// <summary>
	/// Does the same teardown as SwitchToCarbonSubSceneWithOption but records no results. It
	/// switches to MainCity once the preload completes.
	/// </summary>
	public void SwitchToMainCity()
	{
		if (DDPLogic.s_Instance != null)
		{
			DDPLogic.s_Instance.soldierResClear();
		}
		if (FightSoundManager.Instance != null)
		{
			FightSoundManager.Instance.Clear();
		}
		if (PauseManager.Instance != null)
		{
			PauseManager.Instance.Clear();
		}
		if (EnemyItemManager.m_Instence != null)
		{
			EnemyItemManager.m_Instence.enemyClear();
		}
		if (ObjectPool.Instance != null)
		{
			ObjectPool.Instance.manualClear();
		}
		Resources.UnloadUnusedAssets();
		if (MainCityPreloadManager.Instance != null)
		{
			MainCityPreloadManager.Instance.StartLoad(MainCityResReady);
		}
	}

	private void MainCityResReady()
	{
		SwitchLevel.Instance.Switch("MainCity");
	}

	private void ConnectingTimeOut()
	{
		string verifyStr = "\n ConnectingTimeOut...";
		FightVerify.Instance.ForceWriteFileWithInfo(verifyStr);
	}

	private void EndConnectiongTimeCounter()
	{
		CancelInvoke("TimmerTimeOut");
	}

	/// <summary>
	/// Wraps str in NGUI color tags: red 0 picks COLOR[1], and any other value picks COLOR[0].
	/// </summary>
	private string ColoredFormat(string str, byte red)
	{
		if (red == 0)
		{
			return COLOR[1] + str + COLOR[2];
		}
		return COLOR[0] + str + COLOR[2];
	}

	/// <summary>
	/// Turns each item into text by getIsResolving: 0 is the raw value, 1 a hero name, 2 a patch
	/// name, 3 a monster name, 7 a sub-carbon name, and anything else is empty. A missing lookup
	/// also gives an empty string, and color applies only to types 0 and 1. The results fill the
	/// placeholders of the localized template for no. A format error is logged and an empty string
	/// is returned.
	/// </summary>
	public string ShowFormat(string no, List<object> list, bool igroneColor)
	{
		string result = string.Empty;
		List<string> list2 = new List<string>();
		for (int i = 0; i < list.Count; i++)
		{
			ActivityCommonItemInfoRe activityCommonItemInfoRe = list[i] as ActivityCommonItemInfoRe;
			switch (activityCommonItemInfoRe.getIsResolving())
			{
			case 0:
				if (igroneColor)
				{
					list2.Add(activityCommonItemInfoRe.getValue());
				}
				else
				{
					list2.Add(ColoredFormat(activityCommonItemInfoRe.getValue(), activityCommonItemInfoRe.getIsExist()));
				}
				break;
			case 1:
			{
				HeroItemData value2;
				XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(activityCommonItemInfoRe.getValue(), out value2);
				if (value2 != null)
				{
					if (igroneColor)
					{
						list2.Add(LocalizationManager.Instance.GetLocText(value2.name));
					}
					else
					{
						list2.Add(ColoredFormat(LocalizationManager.Instance.GetLocText(value2.name), activityCommonItemInfoRe.getIsExist()));
					}
				}
				else
				{
					list2.Add(string.Empty);
				}
				break;
			}
			case 2:
			{
				PatchResData value3;
				XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.TryGetValue(activityCommonItemInfoRe.getValue(), out value3);
				if (value3 != null)
				{
					list2.Add(LocalizationManager.Instance.GetLocText(value3.Name));
				}
				else
				{
					list2.Add(string.Empty);
				}
				break;
			}
			case 3:
			{
				MonsterData value;
				XMLManager.Instance.MonsterXmlClass.MonstersDict.TryGetValue(activityCommonItemInfoRe.getValue(), out value);
				if (value != null)
				{
					list2.Add(LocalizationManager.Instance.GetLocText(value.Name));
				}
				else
				{
					list2.Add(string.Empty);
				}
				break;
			}
			case 5:
				list2.Add(string.Empty);
				break;
			case 6:
				list2.Add(string.Empty);
				break;
			case 7:
			{
				SubCarbonData subCarbonByID = XMLManager.Instance.CarbonXmlClass.GetSubCarbonByID(activityCommonItemInfoRe.getValue());
				if (subCarbonByID != null)
				{
					list2.Add(LocalizationManager.Instance.GetLocText(subCarbonByID.name));
				}
				else
				{
					list2.Add(string.Empty);
				}
				break;
			}
			default:
				list2.Add(string.Empty);
				break;
			}
		}
		string locText = LocalizationManager.Instance.GetLocText(no);
		try
		{
			result = string.Format(locText, list2.ToArray());
		}
		catch (Exception obj)
		{
			Debug.LogError(obj);
		}
		return result;
	}

	private void SetButtons(int againBtn, int continueBtn)
	{
	}
}
