/*
 * Runs a screen that raises a hero's troop by feeding it props and equipment. Init fills in the
 * hero and troop panels and calls SetSlider, which resets the pending state. Each item click
 * (PropItemClick) or removal (JianClick) moves currentExp and totalExp, possibly across several
 * troop levels tracked in totals, troopNo and index, and keeps itemList in step with the chosen
 * items. The upgrade button sends message 41731 with itemList and clears four flags.
 * ServerSoldierUpgradeResp sets isTroop and Refresh sets isHero, and Check redraws the screen only
 * once all four flags are true. The handlers registered in OnEnter are removed in OnExit and
 * OnDestroy.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

//兵升级
public class UIC_37_TroopLevelUp : UIC
{
	public UIC_0_Common COMMON;//公用的资源条和底部条
	public UIC_6_HeroInfo HERO;
	public UILabel heroName;//英雄名字
	public UISprite heroIcon;//英雄头像
	public UISprite kuang;//边框图片
	public UILabel level;//英雄等级
	public UISprite troopType;
	public UISprite star;
	public UILabel troopName;//兵种的名称
	public UILabel troopAtk;//兵种攻击力
	public UILabel troopCambo;//兵种连击数
	public UISprite troopIcon;//兵种的头像 
	public UILabel levelUpTip;//提升需要的金币
	public UISlider slider;//兵的经验槽
	public UISprite foreground;
	public UILabel sliderLabel;//兵的经验label
	public HeroSeries heroSeries;//英雄的基本数据
	public TroopConfigItemData TroopData;//兵种的基本数据
	/// <summary>
	/// Filled by ShowProp with props that give soldier exp first, then all equipment; a cell's grid
	/// position comes from its index here.
	/// </summary>
	List<object> AllList;//用来存放所有兵的No
	/// <summary>
	/// Pending exp inside the level whose requirement is totalExp and whose troop number is
	/// troopNo[index].
	/// </summary>
	public long currentExp;
	public long totalExp;
	/// <summary>
	/// Total exp of the selected items, including any part that would overflow the level cap.
	/// </summary>
	public long costExp;
	/// <summary>
	/// Part of costExp that actually fits below the cap; only this part is priced in gold.
	/// </summary>
	public long trueCostExp;
	/// <summary>
	/// Parallel to troopNo: one entry per level the pending exp has reached, with entry 0 for the
	/// current level; index points at the last entry.
	/// </summary>
	public List<long> totals;
	public List<string> troopNo;
	public int index;
	public GameObject Col_00;
	public GameObject TiShi;
	public UILabel tishiLabel;
	public GameObject Equip;
	public GameObject Coin;
	public GameObject Pop;
	public UILabel popLabel;
	public Transform grid;
	public List<object> itemList;
	public bool isEquip;
	public bool isProp;
	public bool isHero;
	public bool isTroop;
	public bool isIn;
	/// <summary>
	/// False when the troop is at max level or capped by the hero's color; this blocks clicks that
	/// open the item list.
	/// </summary>
	public bool canClick = true;
	private static UIC_37_TroopLevelUp s_Instance = null;
	public static UIC_37_TroopLevelUp Instance
	{
		get { return s_Instance; }
	}
	void Awake()
	{
		s_Instance = this;
	}
	void OnDestroy()
	{
		// Handlers are removed here too, so they do not outlive the object if it is destroyed
		// without OnExit.
		Client.NetMessageDispather.removeEventListener(41732);
		ClientData.RemoveRefreshEventHandler(Refresh);
		COMMON = null;
		HERO = null;
		heroName = null;
		heroIcon = null;
		kuang = null;
		level = null;
		troopType = null;
		star = null;
		troopName = null;
		troopAtk = null;
		troopCambo = null;
		troopIcon = null;
		levelUpTip = null;
		slider = null;
		foreground = null;
		sliderLabel = null;
		heroSeries = null;
		TroopData = null;
		Col_00 = null;
		TiShi = null;
		tishiLabel = null;
		Equip = null;
		Coin = null;
		Pop = null;
		popLabel = null;
		grid = null;
		AllList = null;
		totals = null;
		troopNo = null;
		itemList = null;
	}
	protected override void OnEnter()
	{
		COMMON.InitCommon(true,"4-58-36");//"兵升级"
		COMMON.Enter();
		base.OnEnter();
		isIn = true;
		Client.NetMessageDispather.addEventListener(41732, ServerSoldierUpgradeResp);
		ClientData.AddRefreshEventHandler(Refresh);
	}
	protected override void OnExit()
	{
		// totals, troopNo and itemList are cleared below without null checks, so Init (via
		// SetSlider) must have run before this exit.
		HERO.SetHeroNo(heroSeries.Data.no);
		foreach (Transform child in grid)
		{
			if (child.gameObject.activeSelf)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
		if (AllList != null)
		{
			AllList.Clear();
			AllList = null;
		}
		totals.Clear();
		troopNo.Clear();
		itemList.Clear();
		totals = null;
		troopNo = null;
		itemList = null;
		isIn = false;
		Client.NetMessageDispather.removeEventListener(41732);
		ClientData.RemoveRefreshEventHandler(Refresh);
	}
	public void Check()
	{
		// Rebuilds only when all four flags are set, which makes the redraw wait for both the
		// upgrade reply and the client-data refresh.
		if (isEquip && isProp && isHero && isTroop)
		{
			isEquip = false;
			isProp = false;
			isHero = false;
			isTroop = false;
			foreach (Transform child in grid)
			{
				if (child.gameObject.activeSelf)
				{
					GameObject.Destroy(child.gameObject);
				}
			}
			// Takes the hero's updated server record, so the troop number and exp reflect the
			// completed upgrade.
			heroSeries.ServerData = GetHeroInfoFromHeroId(long.Parse(heroSeries.Data.no));
			TroopConfigItemData data = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[heroSeries.ServerData.getSoldierNo().ToString()];
			SetTroop(heroSeries,data);
			// SetSlider returns true only when the troop can still be fed, and only then is the
			// item list rebuilt.
			bool flag = SetSlider(data);
			if (flag)
			{
				ShowProp();
			}
			string tip = LocalizationManager.Instance.GetLocText("4-75-8");//"激活兵种"
			StartCoroutine(ShowPop(tip));
		}
	}
	//激活兵种时候返回
	public void ServerSoldierUpgradeResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		var inst = args as SoldierUpgradeResp;
		var result = inst.getResult();
		// Any result other than 1 leaves isTroop false, so Check never redraws for that request.
		if (result == 1)
		{
			isTroop = true;
			Check();
		}
	}
	public void Refresh()
	{
		isHero = true;
		Check();
	}
	public void Init(HeroSeries mHeroSeries, string hName)
	{
		SetHero(mHeroSeries,hName);
		TroopConfigItemData data = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[mHeroSeries.ServerData.getSoldierNo().ToString()];
		SetTroop(mHeroSeries, data);
		SetSlider(data);
		// This runs after SetSlider and overrides its panel choice, so the item list stays hidden
		// until an item sprite is clicked (see NotifyOnClick).
		TiShi.SetActive(true);
		Equip.SetActive(false);
		if(UserGuide.Instance!=null&&UserGuide.Instance.MAINCITY!=null&&!UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd))
			UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterTroopLevelUp();
	}
	private void SetHero(HeroSeries mHeroSeries,string hName)
	{
		heroSeries = mHeroSeries;
		heroName.text = hName;
		heroIcon.spriteName = XMLManager.Instance.HeroResXmlClass.HeroResDict[mHeroSeries.Data.no].IPSN;
		heroIcon.MakePixelPerfect();
		level.text = mHeroSeries.ServerData.getHeroLevel().ToString();
		int color = mHeroSeries.Data.color;
		string colorstr = string.Empty;
		// Colors 1 to 10 map to frame sprites; any other value leaves the sprite name empty.
		switch (color)
		{
			case 1:
				colorstr = "pinzhi-hui";//白
				break;
			case 2:
				colorstr = "pinzhi-lv";//绿
				break;
			case 3:
				colorstr = "lv+1";//绿+1
				break;
			case 4:
				colorstr = "pinzhi-lan";//蓝
				break;
			case 5:
				colorstr = "lan+1";//蓝+1
				break;
			case 6:
				colorstr = "lan+2";//蓝+2
				break;
			case 7:
				colorstr = "pinzhi-zi";//紫
				break;
			case 8:
				colorstr = "zi+1";//紫+1
				break;
			case 9:
				colorstr = "zi+2";//紫+2
				break;
			case 10:
				colorstr = "zi+3";//紫+3
				break;
		}
		kuang.spriteName = colorstr;
		kuang.MakePixelPerfect();
		HeroItemData data;
		XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(mHeroSeries.Data.no, out data);
		// The star row is scaled horizontally by 14 per star, so 3 stars gives width 42 at height
		// 14.
		star.transform.localScale = new Vector3(data.startLevel * 14, 14, 1);
	}
	private void SetTroop(HeroSeries mHeroSeries, TroopConfigItemData data)
	{
		string troopName0 = data.Name;
		int color = data.Color;
		int index = 0;
		string colorStr = string.Empty;
		GetColor(color, out index, out colorStr);
		troopName0 = LocalizationManager.Instance.GetLocText(troopName0);
		// GetColor returns the base color of the tier, and the difference becomes a "+N" suffix;
		// color 5 gives base 4, the blue tag and "+1".
		int offset = color - index;
		troopName.text = colorStr + troopName0 + (offset == 0 ? string.Empty : "+" + offset.ToString());
		int soldiertype = data.SoldierType;
		string spriteName = string.Empty;
		switch (soldiertype)
		{
			case 1:
				spriteName = "shichuibing";//石锤兵
				break;
			case 2:
				spriteName = "gongjianshou";//弓箭手
				break;
			case 3:
				spriteName = "huofashi";//火法师
				break;
			case 5:
				spriteName = "xiongmaoren";//熊猫人
				break;
			case 7:
				spriteName = "dujiaoshou";//度角手
				break;
			case 9:
				spriteName = "xunshoushi";//训兽师
				break;
			case 11:
				spriteName = "yaijing";//矮精灵
				break;
			case 12:
				spriteName = "xixuegui";//吸血鬼
				break;
		}
		troopType.spriteName = spriteName;
		troopType.MakePixelPerfect();
		// Bonuses are shown as green "+N" in NGUI color markup and are left out when zero.
		troopAtk.text = data.CommonAtk.ToString() + (data.CommonAtkAdd == 0 ? string.Empty : "[009933]+" + data.CommonAtkAdd.ToString() + "[-]");
		troopCambo.text = data.CommonCombo.ToString() + (data.CommonComboAdd == 0 ? string.Empty : "[009933]+" + data.CommonComboAdd.ToString() + "[-]");
		string soldierIcon = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[mHeroSeries.ServerData.getSoldierNo().ToString()].Icon;
		string soldierSpriteName = XMLManager.Instance.TroopResConfigXmlClass.GetTroopResConfigData(int.Parse(soldierIcon)).SpriteName;
		troopIcon.spriteName = soldierSpriteName;
		troopIcon.MakePixelPerfect();
	}
	private void GetColor(int color,out int colorLevel,out string colorStr)
	{
		// Tiers are: below 2 gives 1, 2 to 3 gives 2, 4 to 6 gives 4, and 7 or more gives 7; each
		// tier has one color tag.
		if (color < 2)
		{
			colorLevel = 1;
		}
		else if (color >= 2 && color < 4)
		{
			colorLevel = 2;
		}
		else if (color >= 4 && color < 7)
		{
			colorLevel = 4;
		}
		else if (color >= 7)
		{
			colorLevel = 7;
		}
		else
		{
			colorLevel = 1;
		}
		if (colorLevel == 1)
		{
			colorStr = "[82746a]";
		}
		else if (colorLevel == 2)
		{
			colorStr = "[7aaa05]";
		}
		else if (colorLevel == 4)
		{
			colorStr = "[449abd]";
		}
		else if (colorLevel == 7)
		{
			colorStr = "[916cbd]";
		}
		else
		{
			colorStr = "[82746a]";
		}
	}
	private bool SetSlider(TroopConfigItemData data)
	{
		bool b = false;
		long currentExp = heroSeries.ServerData.getSoldierExp();
		this.currentExp = currentExp;
		long totalExp = data.LevelExp;
		this.totalExp = totalExp;
		costExp = 0;
		trueCostExp = 0;
		// Discards the previous session's lists so each new level-up session starts from the
		// troop's current level.
		if (totals != null)
		{
			totals.Clear();
			totals = null;
		}
		if (troopNo != null)
		{
			troopNo.Clear();
			troopNo = null;
		}
		if (itemList != null)
		{
			itemList.Clear();
			itemList = null;
		}
		totals = new List<long>();
		totals.Add(this.totalExp);
		troopNo = new List<string>();
		troopNo.Add(data.No);
		itemList = new List<object>();
		index = 0;
		// A LevelExp of -1 marks the top troop level; a troop can be fed only while its color is
		// below the hero's color.
		if (totalExp != -1)//-1表示兵为最高级
		{
			int color = heroSeries.Data.color;
			int soldiercolor = data.Color;
			if (soldiercolor < color)
			{
				sliderLabel.text = currentExp + "/" + totalExp;
				slider.sliderValue = currentExp * 1.0f / totalExp;
				tishiLabel.text = LocalizationManager.Instance.GetLocText("4-75-3");
				levelUpTip.text = LocalizationManager.Instance.GetLocText("4-75-1");
				canClick = true;
				TiShi.SetActive(false);
				Equip.SetActive(true);
				b = true;
				string troopNext = LocalizationManager.Instance.GetLocText("4-75-11");
				StartCoroutine(ShowPop(troopNext));
			}
			else
			{
				string troopFull = LocalizationManager.Instance.GetLocText("4-75-9");
				sliderLabel.text = troopFull;//"已达到上限"
				slider.sliderValue = 1;
				tishiLabel.text = troopFull;
				levelUpTip.text = troopFull;
				canClick = false;
				TiShi.SetActive(true);
				Equip.SetActive(false);
				StartCoroutine(ShowPop(troopFull));
			}
		}
		else
		{
			string troopTip = LocalizationManager.Instance.GetLocText("4-75-2");
			sliderLabel.text = troopTip;//"兵已经升至最高等级！"
			slider.sliderValue = 1;
			levelUpTip.text = troopTip;
			tishiLabel.text = troopTip;
			canClick = false;
			TiShi.SetActive(true);
			Equip.SetActive(false);
			StartCoroutine(ShowPop(troopTip));
		}
		// Restores the idle bar sprite and hides the coin cost; PropItemClick changes both once
		// something is selected.
		foreground.spriteName = "jindutiaolan";
		Coin.SetActive(false);
		return b;
	}
	//显示道具
	public void ShowProp()
	{
		TiShi.SetActive(false);
		foreach (Transform child in Col_00.transform.parent)
		{
			// Col_00 is the hidden template and is kept; every other active cell from an earlier
			// call is destroyed.
			if (child.gameObject.activeSelf && child.gameObject != Col_00)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
		var clientData = Client.Instance().Data;
		if (AllList != null)
		{
			AllList.Clear();
			AllList = null;
		}
		AllList = new List<object>();
		AddProp(clientData.PropInfoList);
		AddEquip(clientData.EquipInfoList);
		// Entries with a count of 0 are skipped but keep their index, which leaves gaps in the
		// grid.
		for (int i = 0, j = AllList.Count; i < j; i++)
		{
			string icon = string.Empty;
			string patchsp = string.Empty;
			string propsp = string.Empty;
			int count = 0;
			int quality = 0;
			int basicExp = 0;
			int no = 0;
			if (AllList[i] is EquipInfoRe)//装备
			{
				no = (AllList[i] as EquipInfoRe).getEquipNo();
				EquipItemData equipData;
				equipData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(no.ToString());
				count = (AllList[i] as EquipInfoRe).getCount();
				// Patch equipment sends its icon through the patch sprite slot instead of the
				// normal icon slot.
				if (equipData.isPatch == 1)
				{
					patchsp = equipData.icon;
				}
				else
				{
					icon = equipData.icon;
				}
				quality = equipData.quality;
				basicExp = equipData.soldierExp;
			}
			else if (AllList[i] is PropInfoRe)//道具
			{
				no = (AllList[i] as PropInfoRe).getPropNo();
				PropData propData = XMLManager.Instance.PropXmlClass.GetPropData(no.ToString());
				if (propData.soldierExp != -1)
				{
					count = (AllList[i] as PropInfoRe).getCount();
					propsp = propData.Icon;
					quality = propData.Quality;
					basicExp = propData.soldierExp;
				}
			}
			if (count != 0)//有道具
			{
				GameObject go = GameObject.Instantiate(Col_00) as GameObject;
				go.name = "Col_" + i.ToString("D2");
				go.transform.parent = Col_00.transform.parent;
				go.transform.localScale = Vector3.one;
				// Five columns 115 units apart; entry 7 is placed at row 1, column 2, which is
				// local position (230, -115, -10), and is named "Col_07".
				int rowIndex = i / 5;
				int colIndex = i % 5;
				go.transform.localPosition = new Vector3(colIndex * 115, -rowIndex * 115, -10);
				PropItem propItem = go.GetComponent<PropItem>();
				propItem.Init(icon,patchsp, propsp, count, quality, basicExp,no);
				go.SetActive(true);
			}
		}
		Equip.SetActive(true);
	}
	//弹出提示
	public IEnumerator ShowPop(string str)
	{
		popLabel.text = str;
		Pop.SetActive(true);
		// The popup hides itself 2 seconds after being shown.
		yield return new WaitForSeconds(2);
		Pop.SetActive(false);
	}
	#region 找英雄信息
	/// <summary>
	/// 根据英雄id，找对应的HeroStateMsg（简单英雄信息类）
	/// </summary>
	/// <param name="heroNo">英雄id</param>
	/// <returns>英雄的简单英雄消息类</returns>
	private QueryHeroInfoRe GetHeroInfoFromHeroId(long heroNo)
	{
		// Linear search of the client's hero list; if nothing matches it logs an error and returns
		// null.
		QueryHeroInfoRe result = null;
		foreach (QueryHeroInfoRe item in Client.Instance().Data.HeroInfoList)
		{
			if (item.getHeroNo() == heroNo)
			{
				result = item;
				break;
			}
		}
		if (result == null)
		{
			Debug.LogError("找不到该英雄No;" + heroNo);
		}
		return result;
	}
	#endregion
	#region 按钮事件
	/// <summary>
	/// 按钮事件
	/// </summary>
	/// <param name="sender"></param>
	public override void NotifyOnClick(GameObject sender)
	{
		// Button routing depends on substrings in the sender's name.
		if (sender.name.Contains("Sprite")&&canClick)//道具列表里的物品
		{
			ShowProp();
		}
		else if (sender.name.Contains("QiangHuaBtn"))//强化兵种
		{
			if (itemList.Count != 0)
			{
				// Compares coins against levelUpTip parsed as a number, so it relies on
				// PropItemClick or JianClick having written the gold cost there.
				if (RoleDataService.Instance.M_RoleData.m_Coin >= long.Parse(levelUpTip.text))
				{
					// Clears the flags before sending so Check waits for this request's reply and
					// refresh.
					isEquip = false;
					isProp = false;
					isHero = false;
					isTroop = false;
					SoldierUpgradeReq soldierUpgradeReq = new SoldierUpgradeReq();
					soldierUpgradeReq.setHeroId(heroSeries.ServerData.getHeroId());
					soldierUpgradeReq.setItemList(itemList);
					soldierUpgradeReq.setItemListCount(itemList.Count);
					NetUtils.Send(41731, soldierUpgradeReq, true);
				}
				else
				{
					string nomatey = LocalizationManager.Instance.GetLocText("4-75-10");
					StartCoroutine(ShowPop(nomatey));
				}
			}
			else
			{
				string troopTip = LocalizationManager.Instance.GetLocText("4-75-1");
				StartCoroutine(ShowPop(troopTip));
			}
		}
		else if (sender.name.Contains("Icon"))//返回
		{
			// A temporary object named BackButton makes the common bar run its back action.
			var misc = new GameObject("BackButton");
			COMMON.NotifyOnClick(misc);
			misc = null;
		}
	}
	#endregion
	#region 道具列表按钮事件
	//点击加道具
	public void PropItemClick(int exp,int type,int no,int count)
	{
		// Adds the item's exp, then carries any overflow into following levels as long as the
		// config allows.
		if (currentExp <= totalExp)
		{
			foreground.spriteName = "tilitiao";
			currentExp += exp;
			costExp += exp;
			trueCostExp += exp;
			// Example: 80/100 plus 50 gives 130. If the next level is allowed and needs 200, this
			// becomes 30/200 and index goes to 1. If the next level is blocked or is the top
			// level, 30 is taken off trueCostExp and the bar shows 100/100.
			while (currentExp > totalExp)
			{
				string nextno = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[troopNo[index]].NextLevelNo;
				long nextExp = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextno].LevelExp;
				//如果计算结果有下一级的经验多余，但需要的星级高于或等于英雄的星级，那么证明下一个兵是可以升上去的，但是不可以吃道具
				if (XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextno].Color >= heroSeries.Data.color)
				{
					trueCostExp -= currentExp - totalExp;
					sliderLabel.text = totalExp + "/" + totalExp;
					slider.sliderValue = 1;
					break;
				}
				if (nextExp != -1)
				{
					currentExp = currentExp - totalExp;
					totalExp = nextExp;
					totals.Add(totalExp);
					troopNo.Add(nextno);
					index += 1;
					sliderLabel.text = currentExp + "/" + totalExp;
					slider.sliderValue = currentExp * 1.0f / totalExp;
				}
				else
				{
					trueCostExp -= currentExp - totalExp;
					sliderLabel.text = totalExp + "/" + totalExp;
					slider.sliderValue = 1;
					break;
				}
			}
			if (currentExp <= totalExp)
			{
				sliderLabel.text = currentExp + "/" + totalExp;
				slider.sliderValue = currentExp * 1.0f / totalExp;
			}
			Coin.SetActive(true);
			// Gold cost is the fitting exp times the SoldierExpCostGoldPerPoint setting; 120 exp
			// with a setting of 2 shows 240.
			levelUpTip.text = (trueCostExp * int.Parse(XMLManager.Instance.SettingsXmlClass.SettingsDict["SoldierExpCostGoldPerPoint"].Value)).ToString();
			bool b = false;
			foreach (ItemInfoForSoldierUpgradeRe item in itemList)
			{
				if (item.getItemNo() == no)
				{
					b = true;
					// count is the item's new selected total, not a change, so an existing record
					// is overwritten.
					item.setCount(count);
					break;
				}
			}
			if (!b)
			{
				ItemInfoForSoldierUpgradeRe item = new ItemInfoForSoldierUpgradeRe();
				item.setItemType((byte)type);
				item.setCount(count);
				item.setItemNo(no);
				itemList.Add(item);
			}
		}
		else if (currentExp == totalExp)
		{
			while (currentExp >= totalExp)
			{
				string nextno = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[troopNo[index]].NextLevelNo;
				long nextExp = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextno].LevelExp;
				//如果计算结果有下一级的经验多余，但需要的星级高于或等于英雄的星级，那么证明下一个兵是可以升上去的，但是不可以吃道具
				if (XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextno].Color >= heroSeries.Data.color)
				{
					sliderLabel.text = currentExp + "/" + totalExp;
					slider.sliderValue = 1;
					break;
				}
				if (nextExp != -1)
				{
					currentExp = currentExp - totalExp;
					totalExp = nextExp;
					totals.Add(totalExp);
					troopNo.Add(nextno);
					index += 1;
					sliderLabel.text = currentExp + "/" + totalExp;
					slider.sliderValue = currentExp * 1.0f / totalExp;
				}
				else
				{
					sliderLabel.text = currentExp + "/" + totalExp;
					slider.sliderValue = 1;
					break;
				}
			}
		}
	}
	//点击减道具
	public void JianClick(int exp,int no,int count)
	{
		// Undoes PropItemClick, dropping back through the levels it added.
		currentExp -= exp;
		costExp -= exp;
		// Pops levels while the exp is at or below 0. With totals [100, 200], 30/200 at index 1
		// minus 50 gives -20, which becomes 80/100 at index 0. Exactly 0 also pops, so 0/200
		// becomes 100/100.
		while (currentExp <= 0)
		{
			if (index > 0)
			{
				totals.RemoveAt(index);
				troopNo.RemoveAt(index);
				index -= 1;
				totalExp = totals[index];
				currentExp += totalExp;
			}
			else break;
		}
	sliderLabel.text = currentExp + "/" + totalExp;
	slider.sliderValue = currentExp * 1.0f / totalExp;
	// currentExp can still be above totalExp while some overflow was capped; then the bar stays
	// full and trueCostExp is kept.
	if (currentExp > totalExp)
	{
		sliderLabel.text = totalExp + "/" + totalExp;
		slider.sliderValue = 1;
	}
	else
	{
		trueCostExp = costExp;
	}
	// Once nothing is selected, the screen returns to its idle look and hint text.
	if (costExp == 0)
	{
		foreground.spriteName = "jindutiaolan";
		Coin.SetActive(false);
		levelUpTip.text = LocalizationManager.Instance.GetLocText("4-75-1");
	}
	else
	{
		levelUpTip.text = (trueCostExp * int.Parse(XMLManager.Instance.SettingsXmlClass.SettingsDict["SoldierExpCostGoldPerPoint"].Value)).ToString();
	}
	foreach (ItemInfoForSoldierUpgradeRe item in itemList)
	{
		if (item.getItemNo() == no)
		{
			item.setCount(count);
			if (count == 0)
			{
				itemList.Remove(item);
			}
			// Breaking right after Remove ends the foreach before the changed list is enumerated
			// again.
			break;
		}
	}
}
	#endregion
	private void AddEquip(List<EquipInfoRe> list)
	{
		// All equipment is added; ShowProp later drops entries with a count of 0.
		for (int i = 0; i < list.Count; i++)
		{
			AllList.Add(list[i]);
		}
	}
	private void AddProp(List<PropInfoRe> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			int exp = XMLManager.Instance.PropXmlClass.GetPropData(list[i].getPropNo().ToString()).soldierExp;
			// A soldierExp of -1 marks props that cannot feed troops, and these are never listed.
			if (exp != -1)
			{
				AllList.Add(list[i]);
			}
		}
	}
}
