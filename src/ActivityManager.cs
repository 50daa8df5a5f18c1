/*
 * Sends activity requests to the server and builds localized reward and description text. Each
 * public Require method calls a private sender that shows the connecting prompt and sends a
 * message id through NetUtils. When an id is given, an ActivityAwardReq carries it.
 * ActivityDataService handles the replies and hides the prompt. GetFormat and ShowFormat resolve
 * each item entry into a string according to its resolving code. They then substitute those
 * strings into the localized template named by no.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ActivityManager
{
	/// <summary>
	/// Bracketed color markup. Index 0 marks an item whose exist flag is nonzero, index 1 one whose
	/// flag is zero, and index 2 closes the color.
	/// </summary>
	public string[] COLOR = new string[]{
		"[b9271d]",
		"[0f5b00]",
		"[-]"
	};

	private static ActivityManager _Instance;
	public ActivityManager(){
	}

	public static ActivityManager Instance{
		get{
			if(_Instance == null)
				_Instance = new ActivityManager();
			return _Instance;
		}
	}

	/// <summary>
	/// 活动数据请求.
	/// </summary>
	public void RequireActivityEverydayList(){
		SendActivityEverydayList ();
	}

	/// <summary>
	/// 请求领取.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void RequireActivityAward(int id){
		SendActivityAward (id);
	}

	/// <summary>
	/// 请求成就活动列表
	/// </summary>
	public void RequireActivityAchievement(){
		// The parameterless overload asks for the achievement list; the overload taking an id
		// claims one achievement under a different message id.
		SendActivityAchievement ();
	}

	/// <summary>
	/// 领取成就 .
	/// </summary>
	public void RequireActivityAchievement(int id){
		SendActivityAchievement(id );
	}
	/// <summary>
	/// 活动-时限消耗
	/// </summary>
	public void RequireActivityTimeLimitList(){
		SendActivityTimeLimit();
	}
	/// <summary>
	/// 请求领取.
	/// </summary>
	public void RequireActivityAward3(int id){
		SendActivityAward3(id );
	}




	public string GetAwardStr(ActivityAwardResp resp){
		string str = string.Empty;
		str = GetFormat(resp.getRewardInfo(),resp.getRewardList());
		return str;
	}

	/// <summary>
	/// Example: str "5" with red 1 becomes COLOR[0] + "5" + COLOR[2]; red 0 would use COLOR[1]
	/// instead.
	/// </summary>
	private string ColoredFormat(string str,byte red){
		if(red == 0){
			return COLOR[1]+str+COLOR[2];
		}else{
			return COLOR[0]+str+COLOR[2];
		}
	}

	/// <summary>
	/// Every entry is expected to be an ActivityAwardInfoRe. Exactly one argument is added per
	/// entry, even when a lookup fails or the code is unknown (an empty string), so argument {i}
	/// always comes from entry i.
	/// </summary>
	public string GetFormat(string no,List<object> list){
		string str = string.Empty;
		List<string> argList = new List<string>();
		for(int i = 0;i<list.Count;i++){
			ActivityAwardInfoRe info = list[i] as ActivityAwardInfoRe;
			// Resolving codes: 0 uses the value as is. Codes 1, 2, 5, 6 and 7 look the value up in
			// the hero, patch, equipment, prop and sub-carbon tables and use the localized name.
			// Code 8 and any other code give an empty string.
			switch(info.getIsResolving()){
			case 0:
				argList.Add(info.getValue());
				break;
			case 1:
				HeroItemData heroData = null;
				XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue (info.getValue (), out heroData);
				if (heroData != null) {
					argList.Add (LocalizationManager.Instance.GetLocText (heroData.name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 2:
				PatchResData patch = null;
				XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.TryGetValue(info.getValue(),out patch);
				if(patch != null){
					argList.Add(LocalizationManager.Instance.GetLocText(patch.Name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 5:
				EquipItemData equipData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(info.getValue());
				if(equipData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(equipData.name));
				}
				else{
					argList.Add(string.Empty);
				}
				break;
			case 6:
				PropData propData = XMLManager.Instance.PropXmlClass.GetPropData(info.getValue());
				if(propData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(propData.Name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 7:
				SubCarbonData subData = XMLManager.Instance.CarbonXmlClass.GetSubCarbonByID(info.getValue());
				if(subData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(subData.name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 8:
				argList.Add(string.Empty);
				break;
			default:
				argList.Add(string.Empty);
				break;
			}
		}

		// The localized text of no is the format template, and its placeholders index into
		// argList.
		string value = LocalizationManager.Instance.GetLocText (no);
		// A template that references more arguments than there are entries, or has malformed
		// braces, makes string.Format throw; the error is logged and the empty string is returned.
		// Example: "{0} and {1}" with one entry fails, while "{0}" with two entries ignores the
		// second.
		try{
			str = string.Format (value, argList.ToArray ());
		}catch (Exception e) {
			Debug.LogError (e);
		}
		return str;
	}

	public string ShowFormat(string no,List<object> list){
		return ShowFormat (no, list, false);
	}

	/// <summary>
	/// Works like GetFormat but for ActivityCommonItemInfoRe entries. Only codes 0 and 1 are
	/// wrapped in color by the exist flag, unless igroneColor is true; codes 2, 5, 6 and 7 are
	/// never colored.
	/// </summary>
	public string ShowFormat(string no,List<object> list,bool igroneColor){
		string str = string.Empty;
		List<string> argList = new List<string>();
		for(int i = 0;i<list.Count;i++){
			ActivityCommonItemInfoRe info = list[i] as ActivityCommonItemInfoRe;
			switch(info.getIsResolving()){
			case 0:
				if(igroneColor){
					argList.Add(info.getValue());
				}else{
					argList.Add(ColoredFormat(info.getValue(),info.getIsExist()));
				}
			
				break;
			case 1:
				HeroItemData heroData = null;

				XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue (info.getValue (), out heroData);
				if (heroData != null) {
					if(igroneColor){
						argList.Add (LocalizationManager.Instance.GetLocText (heroData.name));
					}else{
						argList.Add (ColoredFormat(LocalizationManager.Instance.GetLocText (heroData.name),info.getIsExist()));
					}
					
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 2:
				PatchResData patch = null;
				XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.TryGetValue(info.getValue(),out patch);
				if(patch != null){
					argList.Add(LocalizationManager.Instance.GetLocText(patch.Name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 5:
				EquipItemData equipData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(info.getValue());
				if(equipData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(equipData.name));
				}
				else{
					argList.Add(string.Empty);
				}
				break;
			case 6:
				PropData propData = XMLManager.Instance.PropXmlClass.GetPropData(info.getValue());
				if(propData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(propData.Name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			case 7:
				SubCarbonData subData = XMLManager.Instance.CarbonXmlClass.GetSubCarbonByID(info.getValue());
				if(subData != null){
					argList.Add(LocalizationManager.Instance.GetLocText(subData.name));
				}else{
					argList.Add(string.Empty);
				}
				break;
			default:
				argList.Add(string.Empty);
				break;
			}
		}
		
		string value = LocalizationManager.Instance.GetLocText (no);
		try{
			str = string.Format (value, argList.ToArray ());
		}catch (Exception e) {
			Debug.LogError (e);
		}
		return str;
	}

	/// <summary>
	/// Splits a comma list of hero ids and joins their localized names with commas. An id with no
	/// hero keeps its slot empty, so "a,b,c" with b unknown yields the names of a and c around an
	/// empty middle slot.
	/// </summary>
	private string getHeroString(string str){
		string[] tempList = str.Split (',');
		string temp = string.Empty;
		for(int i = 0;i<tempList.Length;i++){
			HeroItemData heroData = null;
			
			XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue (tempList[i], out heroData);
			if (heroData != null) {
				temp += XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText (heroData.name);
			}
			if(i != tempList.Length -1){
				temp += ",";
			}
		}
		
		return temp;
	}
	/// <summary>
	/// Does the same as getHeroString, but looks ids up in the patch resource table.
	/// </summary>
	private string getPatchHeroString(string str){
		string[] tempList = str.Split (',');
		string temp = string.Empty;
		for(int i = 0;i<tempList.Length;i++){
			PatchResData hero = null;
			XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.TryGetValue(tempList[i],out hero);
			if (hero != null) {
				temp += XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText (hero.Name);
			}
			if(i != tempList.Length -1){
				temp += ",";
			}
		}
		
		return temp;
	}
	

	private void SendActivityEverydayList(){

		// ActivityDataService's response handlers hide this prompt before checking the result, so
		// it closes on success and on error.
		PromptManager.Instance.ShowConnectToServer ();

		NetUtils.Send (41989, true);
	}

	private void SendActivityAward(int id){
		PromptManager.Instance.ShowConnectToServer ();
		ActivityAwardReq message = new ActivityAwardReq();
		message.setValue(id);
		NetUtils.Send(42007,message,true);
	}

	private void SendActivityAchievement(){
		PromptManager.Instance.ShowConnectToServer ();

		NetUtils.Send (41991, true);
	}

	private void SendActivityAchievement(int id){
		PromptManager.Instance.ShowConnectToServer ();
		ActivityAwardReq message = new ActivityAwardReq();
		message.setValue(id);
		NetUtils.Send(42009,message,true);
	}
	private void SendActivityTimeLimit(){
		PromptManager.Instance.ShowConnectToServer ();

		NetUtils.Send (41985, true);
	}

	private void SendActivityAward3(int id){
		PromptManager.Instance.ShowConnectToServer ();
		ActivityAwardReq message = new ActivityAwardReq();
		message.setValue(id);
		NetUtils.Send(42001,message,true);
	}
}
