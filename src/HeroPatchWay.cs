/*
 * Popup that lists where a hero fragment can be obtained. Init reads the fragment's Drop entry and
 * fills up to three child Way rows with a sprite, chapter and stage. It marks rows beyond the
 * player's carbon progress as locked and asks the server how many attempts remain for each listed
 * stage. ServerCarbonLeftTimeResp writes those counts into rows whose count label is still empty.
 * The back button clears and hides the rows, and clicking an unlocked row loads that chapter's
 * carbon scene with the stage preselected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroPatchWay : UIC
{
	public GameObject mBackBtn;
	public UISprite mIcon;
	public UILabel mName;
	public UILabel mPatch;
	public GameObject mWay;
	public GameObject mWayLabel;
	public void Init(HeroSeries mHeroSeries, string patchNum, string fragmentNo)
	{
		PatchResData patchResData = XMLManager.Instance.PatchResConfigXmlClass.PatchResDict[fragmentNo];
		string drop = patchResData.Drop;
		// A Drop of -1 means no source is listed, so only the label is shown and no request is
		// sent.
		if (drop.Equals("-1"))
		{
			this.mWay.SetActive(false);
			this.mWayLabel.SetActive(true);
		}
		else
		{
			Client.NetMessageDispather.addEventListener(41478, new EventDispatchers.EventHandler(this.ServerCarbonLeftTimeResp));
			QueryCarbonLeftTimesReq queryCarbonLeftTimesReq = new QueryCarbonLeftTimesReq();
			// Drop holds up to three sources separated by ';', each read below as
			// sprite,chapter,stage.
			string[] array = drop.Split(new char[]
			{
				';'
			});
			string text = array[0];
			string[] array2 = text.Split(new char[]
			{
				','
			});
			string text2 = string.Empty;
			string[] array3 = new string[3];
			string text3 = string.Empty;
			string[] array4 = new string[3];
			if (array.Length > 1)
			{
				text2 = array[1];
				array3 = text2.Split(new char[]
				{
					','
				});
			}
			if (array.Length > 2)
			{
				text3 = array[2];
				array4 = text3.Split(new char[]
				{
					','
				});
			}
			// Joins the chapter,stage pairs with ';' for the request; Drop a,2,5;b,3,1 gives
			// 2,5;3,1.
			string query = string.Empty;
			if (array.Length == 1)
			{
				query = array2[1] + "," + array2[2];
			}
			else if (array.Length == 2)
			{
				query = array2[1] + "," + array2[2] + ";" + array3[1] + "," + array3[2];
			}
			else if (array.Length == 3)
			{
				query = string.Concat(new string[]
				{
					array2[1],
					",",
					array2[2],
					";",
					array3[1],
					",",
					array3[2],
					";",
					array4[1],
					",",
					array4[2]
				});
			}
			queryCarbonLeftTimesReq.setCarbonInfo(query);
			// The reply arrives as message 41478 through the listener registered above. The
			// connecting prompt stays up until the reply's handler hides it.
			NetUtils.Send(41477, queryCarbonLeftTimesReq, true);
			PromptManager.Instance.ShowConnectToServer();
			this.mWay.SetActive(true);
			this.mWayLabel.SetActive(false);
			for (int i = 0; i < this.mWay.transform.childCount; i++)
			{
				GameObject gameObject = this.mWay.transform.GetChild(i).gameObject;
				if (gameObject.name.Contains("Way"))
				{
					// The row number is parsed from the name after its first three characters, so
					// Way2 gives 2 and takes the second source. Rows numbered beyond the source
					// count are left as they are.
					int num = int.Parse(gameObject.name.Remove(0, 3));
					string[] array5 = new string[3];
					if (num <= array.Length)
					{
						int num2 = num;
						if (num2 != 1)
						{
							if (num2 != 2)
							{
								if (num2 == 3)
								{
									array5 = array4;
								}
							}
							else
							{
								array5 = array3;
							}
						}
						else
						{
							array5 = array2;
						}
						for (int j = 0; j < gameObject.transform.childCount; j++)
						{
							GameObject gameObject2 = gameObject.transform.GetChild(j).gameObject;
							if (gameObject2.name.Contains("Sprite"))
							{
								gameObject2.GetComponent<UISprite>().spriteName = array5[0];
							}
							else if (gameObject2.name.Contains("Zhang"))
							{
								// Chapter and stage are wrapped as 第…章 and 第…关. The row click
								// handler recovers the numbers by stripping the first and last
								// character, so both places must keep the same format.
								gameObject2.GetComponent<UILabel>().text = "第" + array5[1] + "章";
							}
							else if (gameObject2.name.Contains("Guan"))
							{
								gameObject2.GetComponent<UILabel>().text = "第" + array5[2] + "关";
							}
						}
						UILabel component = gameObject.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
						int carbonIndex = RoleDataService.Instance.RoleCarbonData.CarbonIndex;
						int subCarbonIndex = RoleDataService.Instance.RoleCarbonData.SubCarbonIndex;
						int num3 = int.Parse(array5[1]);
						int num4 = int.Parse(array5[2]);
						// A row is locked when its chapter is past CarbonIndex, or it is the
						// current chapter and its stage is past SubCarbonIndex. For example, at
						// progress 3-4, source 3,5 is locked and 2,9 is not.
						if (num3 > carbonIndex)
						{
							component.text = LocalizationManager.Instance.GetLocText("4-30-22");
						}
						else if (num3 == carbonIndex && num4 > subCarbonIndex)
						{
							component.text = LocalizationManager.Instance.GetLocText("4-30-22");
						}
						gameObject.SetActive(true);
					}
				}
			}
		}
		this.mName.text = LocalizationManager.Instance.GetLocText(patchResData.Name);
		this.mPatch.text = "(" + patchNum + ")";
		this.mIcon.spriteName = XMLManager.Instance.HeroResXmlClass.HeroResDict[mHeroSeries.ServerData.getHeroNo().ToString()].IPSN;
		base.gameObject.SetActive(true);
	}
	public void ServerCarbonLeftTimeResp(int messageId, object args)
	{
		UnityEngine.Debug.Log("receive");
		PromptManager.Instance.HideConnectToServer();
		QueryCarbonLeftTimesResp queryCarbonLeftTimesResp = (QueryCarbonLeftTimesResp)args;
		int result = queryCarbonLeftTimesResp.getResult();
		// A result of 1 is success. 10008 triggers an automatic login, and any other code shows an
		// error prompt.
		if (result != 1)
		{
			if (result != 10008)
			{
				PromptManager.Instance.Error(result);
			}
			else
			{
				Client.Instance().SendAutoLoginMessage();
			}
		}
		else
		{
			string carbonInfo = queryCarbonLeftTimesResp.getCarbonInfo();
			string[] array = carbonInfo.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < this.mWay.transform.childCount; i++)
			{
				GameObject gameObject = this.mWay.transform.GetChild(i).gameObject;
				if (gameObject.name.Contains("Way"))
				{
					int num = int.Parse(gameObject.name.Remove(0, 3));
					if (num <= array.Length)
					{
						UILabel component = gameObject.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
						// Only empty labels are filled, so locked rows keep their locked text; the
						// reply's nth entry goes to row n.
						if (component.text == string.Empty)
						{
							component.text = "(" + array[num - 1] + ")";
						}
					}
				}
			}
		}
	}
	public override void NotifyOnClick(GameObject sender)
	{
		if (sender.name.Contains("BackBtn"))
		{
			UnityEngine.Debug.Log("leave");
			for (int i = 0; i < this.mWay.transform.childCount; i++)
			{
				GameObject gameObject = this.mWay.transform.GetChild(i).gameObject;
				if (gameObject.name.Contains("Way"))
				{
					// Labels are emptied here so the next Init and reply start from blank rows.
					gameObject.transform.FindChild("Count").GetComponent<UILabel>().text = string.Empty;
					gameObject.SetActive(false);
				}
			}
			base.gameObject.SetActive(false);
		}
		else if (sender.name.Contains("Way"))
		{
			int carbonIndex = RoleDataService.Instance.RoleCarbonData.CarbonIndex;
			int subCarbonIndex = RoleDataService.Instance.RoleCarbonData.SubCarbonIndex;
			string s = string.Empty;
			string s2 = string.Empty;
			for (int i = 0; i < sender.transform.childCount; i++)
			{
				GameObject gameObject = sender.transform.GetChild(i).gameObject;
				if (gameObject.name.Contains("Zhang"))
				{
					s = gameObject.GetComponent<UILabel>().text;
					// Strips the wrapping characters added in Init, so 第2章 becomes 2.
					s = s.Remove(0, 1);
					s = s.Remove(s.Length - 1, 1);
				}
				else if (gameObject.name.Contains("Guan"))
				{
					s2 = gameObject.GetComponent<UILabel>().text;
					s2 = s2.Remove(0, 1);
					s2 = s2.Remove(s2.Length - 1, 1);
				}
			}
			int num = int.Parse(s);
			int num2 = int.Parse(s2);
			// Applies the same lock rule as Init, checked against the current progress.
			if (num > carbonIndex)
			{
				PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-30-23"), false, null);
			}
			else if (num == carbonIndex && num2 > subCarbonIndex)
			{
				PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-30-23"), false, null);
			}
			else
			{
				MainCityPreloadManager.Instance.Clear();
				RoleDataService.Instance.clickCarbonIndex = num;
				RoleDataService.Instance.clickSubIndex = num2;
				// The chapter number selects the scene. The stage is passed on through
				// SubCarbonUI.index and RoleDataService.clickSubIndex, and CurrentLevel is emptied
				// before Switch is called.
				string newLevel = "CarbonSub_" + num;
				SubCarbonUI.isWay = true;
				SubCarbonUI.index = num2;
				SwitchLevel.Instance.CurrentLevel = string.Empty;
				SwitchLevel.Instance.Switch(newLevel);
			}
		}
	}
	private void OnDestroy()
	{
		// Removes the listener added in Init.
		Client.NetMessageDispather.removeEventListener(41478, new EventDispatchers.EventHandler(this.ServerCarbonLeftTimeResp));
		this.ClearUIReferences();
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void ClearUIReferences()
	{
		this.mBackBtn = null;
		this.mIcon = null;
		this.mName = null;
		this.mPatch = null;
		this.mWay = null;
		this.mWayLabel = null;
	}
}
