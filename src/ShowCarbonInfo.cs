/*
 * Shows the details of one sub-stage picked through RoleDataService's clickCarbonIndex and
 * clickSubIndex. CallingShow stores the CarbonInfoShow root, registers a listener for message
 * 45090 and sends request 45089. CarbonInfoResp either handles an error result or calls
 * InitDataWithResp. That method merges the reply with XML stage and monster data to fill the
 * labels, the boss icon and the drop icons. Clicking a drop icon describes it and lights its
 * frame, while the return buttons destroy the spawned icons and call ROOT.Exit. OnDisable removes
 * the listener.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShowCarbonInfo : NotifyOnClickRoot
{
    /// <summary>
    /// Set by CallingShow and used by BackExit and by the enter branch of NotifyOnClick.
    /// </summary>
    private CarbonInfoShow ROOT;

    public GameObject MonsterPos;       //怪物放置位置
    public UILabel CarbonNameLabel;     //关卡名数
    public UILabel BossNameLabel;       //BOSS名字
    public UILabel CostSpiritLabel;     //消耗体力
    public UILabel LeftTimeLabel1;      //挑战次数1(有限制时显示)
    public UILabel LeftTimeLabel2;      //挑战次数2
    public UILabel MonsterWavesLabel;   //怪物波数
    public UILabel CarbonDescLabel;     //副本描述
    public UILabel BossDescLabel;       //BOSS描述
    public UILabel BossTitleLabel;      //BOSS称号
    public UIGrid DropItemGrid;         //掉落物品描述
    public UILabel MissionNameLabel;    //关卡附带物名字
    public UILabel MissionDesLabel;     //关卡附带物描述
    public UISprite Sprite0;            //描框
    public UISprite Sprite1;            //描框
    public UISprite Sprite2;            //描框
    public UISprite Sprite3;            //描框
    public UISprite Sprite4;            //描框

    /// <summary>
    /// Both stay -1 until a reply arrives. NotifyOnClick blocks entering only when the left count
    /// is exactly 0, so -1 does not block.
    /// </summary>
    private int mLeftChallengeTimes = -1;
    private int mTotalChallengeTimes = -1;
    /// <summary>
    /// Holds the names given to the drop sprites, by drop position. NotifyOnClick matches sender
    /// names against these five slots to choose which frame, Sprite0 to Sprite4, to light.
    /// </summary>
    private string[] sName = new string[5];
    /// <summary>
    /// Maps each clickable drop sprite's GameObject to its reward entry, so a click can find what
    /// to describe.
    /// </summary>
    private Dictionary<GameObject, ActivityCommonItemInfoRe> mySp = new Dictionary<GameObject, ActivityCommonItemInfoRe>();
    /// <summary>
    /// Prefixes and a suffix in NGUI bracket color markup. headTail ends the color that a prefix
    /// opens.
    /// </summary>
    private string headNormal = "[462916]";
    private string headRed = TaijiTools.ColorRed;
    private string headTail = "[-]";

    private void Start()
    {

    }

    private void OnDestroy()
    {
        this.ROOT = null;

        this.MonsterPos = null;
        this.CarbonNameLabel = null;
        this.BossNameLabel = null;
        this.CostSpiritLabel = null;
        this.MonsterWavesLabel = null;
        this.CarbonDescLabel = null;
        this.BossDescLabel = null;
        this.BossTitleLabel = null;
        this.DropItemGrid = null;
        this.MissionNameLabel = null;
        this.MissionDesLabel = null;
        this.Sprite0 = null;
        this.Sprite1 = null;
        this.Sprite2 = null;
        this.Sprite3 = null;
        this.Sprite4 = null;
    }


    /// <summary>
    /// COLOR[2] closes the color opened by COLOR[0] or COLOR[1]. ColoredFormat combines them.
    /// </summary>
    public string[] COLOR = new string[] { "[963c0a]", "[0f5b00]", "[-]" };

    /// <summary>
    /// 呼叫出显示副本（子副本）信息
    /// </summary>
    /// <param name="root"></param>
    public void CallingShow(CarbonInfoShow root)
    {
        this.ROOT = root;
        ROOT.gameObject.SetActive(true);
        // The listener is registered before the request is sent, so it is in place when the 45090
        // reply comes back.
        RegisterResp();
        RequestForCarbonInfo();
    }


    //******************Response Interface******************
    private void OnDisable()
    {
        // Pairs with RegisterResp in CallingShow. Once the panel is disabled it stops handling
        // 45090 replies.
        UnregisterResp();
    }


    private void RegisterResp()
    {
        Client.NetMessageDispather.addEventListener(45090, CarbonInfoResp);
    }


    private void UnregisterResp()
    {
        Client.NetMessageDispather.removeEventListener(45090);
    }


    //******************Request Carbon Info******************
    /// <summary>
    /// 请求副本详细信息
    /// </summary>
    private void RequestForCarbonInfo()
    {
        // The prompt stays up until CarbonInfoResp hides it at the start of every reply, success
        // or failure.
        PromptManager.Instance.ShowConnectToServer();

        QueryCarbonDetailReq req = new QueryCarbonDetailReq();
        req.setDuplicateNo(RoleDataService.Instance.clickCarbonIndex);
        req.setStepNo(RoleDataService.Instance.clickSubIndex);
        NetUtils.Send(45089, req, true);
    }


    private void CarbonInfoResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();

        QueryCarbonDetailResp resp = args as QueryCarbonDetailResp;

        int result = resp.getResult();
        // Result 1 goes on to fill the panel. Result 10008 resends the auto-login message and
        // leaves the panel as it is. Any other code shows the error and leaves through
        // ExceptionExit.
        if (result != 1)
        {
            if (result == 10008)
            {
                Client.Instance().SendAutoLoginMessage();
            }
            else
            {
                PromptManager.Instance.Error(result);
                ExceptionExit();
            }

            return;
        }

        InitDataWithResp(resp);
    }


    //******************Ready Data Filling******************
    private void InitDataWithResp(QueryCarbonDetailResp resp)
    {
        //先清空显示四个掉落物品
        TaijiTools.ClearAllChildBut(DropItemGrid.transform, "XXOO", Destroy);

        // The object is activated before the labels and icons beneath it are filled in.
        gameObject.SetActive(true);
        
        // Looked up with the same two indices sent in the request, so the XML cost, names and boss
        // number belong to the stage in the reply.
        SubCarbonData subCarbonData = XMLManager.Instance.CarbonXmlClass.GetSubCarbonDataByIndexes(RoleDataService.Instance.clickCarbonIndex, RoleDataService.Instance.clickSubIndex);

        if (CostSpiritLabel != null)
        {
            CostSpiritLabel.text = headRed + subCarbonData.costForce + headTail;
        }
				
		// Kept in fields because NotifyOnClick checks the left count later, when the enter button
		// is pressed.
		this.mTotalChallengeTimes = resp.getTotalChallengeTimes();
		this.mLeftChallengeTimes = resp.getLeftChallengeTimes();
		
		// A total of -1 hides both count labels. For example, total 5 and left 2 show "2/5"
		// wrapped in headRed and headTail.
		if (resp.getTotalChallengeTimes() != -1)
		{
			LeftTimeLabel1.gameObject.SetActive(true);
			LeftTimeLabel2.gameObject.SetActive(true);
			LeftTimeLabel2.text = headRed+mLeftChallengeTimes + "/" + mTotalChallengeTimes + headTail;
		}
		else
		{
			LeftTimeLabel1.gameObject.SetActive(false);
			LeftTimeLabel2.gameObject.SetActive(false);
		}

        if (CarbonDescLabel != null)
        {
            CarbonDescLabel.text = LocalizationManager.Instance.GetLocText(subCarbonData.strBossDesc);
        }

        MonsterData monsterData = null;
        // If the boss number is not in MonstersDict, a text prompt is shown and the panel exits
        // before any icon is built.
        XMLManager.Instance.MonsterXmlClass.MonstersDict.TryGetValue(subCarbonData.strBossNo, out monsterData);
        if (monsterData == null)
        {
            PromptManager.Instance.ShowText("Not found monster by id " + subCarbonData.strBossNo, false, null);
            ExceptionExit();
            return;
        }

        UnityEngine.Object monsterIconPrefab = null;

        string spriteName = string.Empty;

        // Monster Icon
        SubCarbonPreloadManager.Instance.GetIconPrefabByMonsterNo(subCarbonData.strBossNo, ref monsterIconPrefab, ref spriteName);

        // With no prefab returned, no boss icon is added, but the labels below are still filled.
        if (monsterIconPrefab != null)
        {
            GameObject go = Instantiate(monsterIconPrefab) as GameObject;
            // The sprite is taken from the prefab's first child, so the icon prefab needs a child
            // with a UISprite at index 0.
            UISprite sprite = go.transform.GetChild(0).GetComponent<UISprite>();
            sprite.spriteName = spriteName;
            sprite.MakePixelPerfect();
            TaijiTools.AddChildTo(MonsterPos.transform, go.transform, new Vector3(0, 0, -2f), Vector3.zero, Vector3.one);

			monsterIconPrefab = null;
			go = null;
        }

        if (CarbonNameLabel != null)
        {
            CarbonNameLabel.text = LocalizationManager.Instance.GetLocText(subCarbonData.name);
        }

        if (BossNameLabel != null)
        {
            BossNameLabel.text = headNormal + LocalizationManager.Instance
			   .GetLocText(monsterData.Name) + headTail;
        }
        //  Drop item

        List<object> list = resp.getRewardList();
        // Each reward entry may produce one icon. getIsResolving picks the preload lookup: 1 is a
        // hero icon, 2 a patch, 3 a monster icon. Other values fetch nothing, so that entry gets
        // no icon, no sName slot and no click mapping.
        for (int i = 0; i < list.Count; i++)
        {
            ActivityCommonItemInfoRe item = list[i] as ActivityCommonItemInfoRe;

            GameObject go = null;
            UnityEngine.Object iconPrefab = null;
            string spriteName1 = string.Empty;

            switch (item.getIsResolving())
            {
                case 1:
                // Hero Icon
                SubCarbonPreloadManager.Instance.GetIconPrefabByHeroNo(item.getValue(), 0, ref iconPrefab, ref spriteName1);
                break;

                case 2:
                // Hero Patch
                SubCarbonPreloadManager.Instance.GetPatchPrefabByNo(item.getValue(), ref iconPrefab, ref spriteName1);
                break;

                case 3:
                // Monster Icon
                SubCarbonPreloadManager.Instance.GetIconPrefabByMonsterNo(item.getValue(), ref iconPrefab, ref spriteName1);
                break;

                default:
                break;
            }

            if (iconPrefab != null)
            {
                go = Instantiate(iconPrefab) as GameObject;
            }

            // sp comes from the first child of the new instance and is null when no instance was
            // made.
            UISprite sp = go != null ? go.transform.GetChild(0).GetComponent<UISprite>() : null;

            if (go != null)
            {
                // CanDrop_i keeps the reward order in the name, which the sorted grid uses when it
                // repositions.
                go.name = "CanDrop_" + i;
				
				Vector3 scale = Vector3.one;
				
				// Places each icon by kind. A hero sprite is raised 60 and scaled 0.9, and a patch
				// sprite is raised 35 and scaled 1.5. A monster root is set at i * 115 along x and
				// scaled 0.65, so i = 2 gives x = 230.
				switch (item.getIsResolving())
				{	
					case 1:
					go.transform.GetChild(0).localPosition = new Vector3(0, 60, 0);
					scale = Vector3.one * 0.9f;
					break;
					
					case 2:
					go.transform.GetChild(0).localPosition = new Vector3(0, 35, 0);
					scale = Vector3.one * 1.5f;
					break;
					
					case 3:
					go.transform.localPosition = new Vector3(i * 115f, 0, 0);
					scale = Vector3.one * 0.65f;
					break;
					
					case 4:
					go.transform.GetChild(0).localPosition = new Vector3(0, 50, 0);
					break;
					
					default:
					break;
				}
				
				TaijiTools.AddChildTo(DropItemGrid.transform, go.transform, new Vector3(0f, 0, -3f), Vector3.zero, scale);

                sp.spriteName = spriteName1;
                sp.MakePixelPerfect();
                sp.gameObject.name = "Sprit_" + i;
                // The sprite's name is also its click key: NotifyOnClick compares sender names
                // against sName.
                sName[i] = "Sprit_" + i;
                sp.transform.localPosition = go.transform.localPosition;
                // NGUI delivers clicks only to objects with a collider. The centre copies the
                // sprite's local position and adds 0.49 to y.
                sp.gameObject.AddComponent<BoxCollider>().center = new Vector3(sp.transform.localPosition.x, sp.transform.localPosition.y + 0.49f, sp.transform.localPosition.z);
                sp.gameObject.AddComponent<NotifyOnClick>();
                //加入字典
                if (sp != null)
                {
                    if (item != null)
                    {
                        // The key is the sprite's GameObject rather than the icon root, because
                        // the sprite carries the collider that receives the click.
                        mySp[sp.gameObject] = item;
                    }
                }


                // The first drop is described by default. It is looked up with GetMonsterData and
                // its frame, Sprite0, is lit.
                if (i == 0)
                {
                    MonsterData monterVO = XMLManager.Instance.MonsterXmlClass.GetMonsterData(item.getValue());
                    MissionNameLabel.text = headNormal + XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(monterVO.Name) + headTail;
                    MissionDesLabel.text = headNormal + XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(monterVO.Des) + headTail;
                    Sprite0.gameObject.SetActive(true);
                }
            }

			go = null;
			iconPrefab = null;
			sp = null;
        }
        // With sorted set, Reposition orders the children by name before laying them out.
        DropItemGrid.sorted = true;
        DropItemGrid.Reposition();
    }

    /// <summary>
    /// Error paths share the same cleanup and exit as the return buttons.
    /// </summary>
    private void ExceptionExit()
    {
        BackExit();
    }

    /// <summary>
    /// Destroys the spawned boss and drop icons before ROOT.Exit, so the next showing starts
    /// without leftover icons.
    /// </summary>
    private void BackExit()
    {
        // Clear
        TaijiTools.ClearAllChildBut(MonsterPos.transform, "XXX", Destroy);
        TaijiTools.ClearAllChildBut(DropItemGrid.transform, "XXX", Destroy);

        ROOT.Exit();
    }

    /// <summary>
    /// Turns all five frames off. Each drop click then lights only its own frame.
    /// </summary>
    public void CloseAllHighLight()
    {
        Sprite0.gameObject.SetActive(false);
        Sprite1.gameObject.SetActive(false);
        Sprite2.gameObject.SetActive(false);
        Sprite3.gameObject.SetActive(false);
        Sprite4.gameObject.SetActive(false);
    }

    /// <summary>
    /// Null returns at once. Kind 3 refills both mission labels from the monster XML. Kinds 1, 2
    /// and any others return without changing the labels.
    /// </summary>
    public void SetMission(ActivityCommonItemInfoRe item)
    {
		if (item == null)
		{
			return;
		}
		
        switch (item.getIsResolving())
        {
            case 1:
			HeroItemData heroVO = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(item.getValue());
			if (heroVO != null)
			{
			}
			return;
			
            case 2:
			
			return;
			
            case 3:
			MonsterData monterVO = XMLManager.Instance.MonsterXmlClass.GetMonsterData(item.getValue());
			if (monterVO != null)
			{
				MissionNameLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(monterVO.Name);
				MissionDesLabel.text = headRed + XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(monterVO.Des) + headTail;
			}
			return;
			
			default:
			return;
        }

    }

    /// <summary>
    /// Branches on substrings of the sender's name, and the first match wins. A drop branch runs
    /// only if its sName slot was filled in InitDataWithResp.
    /// </summary>
    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);

        ActivityCommonItemInfoRe item = null;
        if (sender.name.Contains("EnterCarbon"))
        {
            // Only a left count of exactly 0 shows error 75155 and stops entry.
            if (mLeftChallengeTimes == 0)
            {
                PromptManager.Instance.Error(75155);
                return;
            }

            ROOT.SCU.EnterSubCarbon();
        }
        else if (sender.name.Contains("ReturnBtn"))
        {
            BackExit();
        }
        else if (sender.name.Contains("ColliderMark"))
        {
            BackExit();
        }
        else if (sName[0] != null && sender.name.Contains(sName[0]))
        {
            // Senders not in mySp return without changing the description or the highlight.
            if (mySp.ContainsKey(sender))
            {
                item = mySp[sender];
            }
            else
                return;

            SetMission(item);
            CloseAllHighLight();
            Sprite0.gameObject.SetActive(true);
        }
        else if (sName[1] != null && sender.name.Contains(sName[1]))
        {
            if (mySp.ContainsKey(sender))
            {
                item = mySp[sender];
            }
            else
                return;

            SetMission(item);
            CloseAllHighLight();
            Sprite1.gameObject.SetActive(true);
			
        }
        else if (sName[2] != null && sender.name.Contains(sName[2]))
        {
            if (mySp.ContainsKey(sender))
            {
                item = mySp[sender];
            }
            else
                return;

            SetMission(item);
            CloseAllHighLight();
            Sprite2.gameObject.SetActive(true);
			
        }
        else if (sName[3] != null && sender.name.Contains(sName[3]))
        {
            if (mySp.ContainsKey(sender))
            {
                item = mySp[sender];
            }
            else
                return;

            SetMission(item);
            CloseAllHighLight();
            Sprite3.gameObject.SetActive(true);
        }
        else if (sName[4] != null && sender.name.Contains(sName[4]))
        {
            if (mySp.ContainsKey(sender))
            {
                item = mySp[sender];
            }
            else
                return;

            SetMission(item);
            CloseAllHighLight();
            Sprite4.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 修改字符串颜色格式    0为绿色，1为黄色
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private string ColoredFormat(string str, byte red)
    {
        // red 0 picks COLOR[1], and any other value picks COLOR[0]. For example, ("12", 0) gives
        // "[0f5b00]12[-]".
        if (red == 0)
            return COLOR[1] + str + COLOR[2];
        return COLOR[0] + str + COLOR[2];
    }


    /// <summary>
    /// 转换描述中的字符匹配传给服务器的值
    /// 如ServerData两个值：1001英雄，23关卡   (1,1001),(2,23)
    /// "描述{0}有{1}"   ==》  "描述:艾尔斯有关卡23"
    /// </summary>
    /// <param name="no"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public string ShowFormat(string no, List<object> list, bool igroneColor)
    {
        // Stays empty if formatting throws below.
        string result = string.Empty;

        List<string> l = new List<string>();
        // Adds one argument per entry, in list order, so entry i fills placeholder {i}. Unknown
        // kinds and missing XML records add an empty string to keep later positions aligned. Only
        // kinds 0 and 1 can be color-wrapped, using getIsExist. Kinds 2, 3 and 7 add plain
        // localized names.
        for (int i = 0; i < list.Count; i++)
        {
            ActivityCommonItemInfoRe item = list[i] as ActivityCommonItemInfoRe;
            switch (item.getIsResolving())
            {
                case 0:
                //num
                if (igroneColor)
                {
                    l.Add(item.getValue());
                }
                else
                {
                    l.Add(ColoredFormat(item.getValue(), item.getIsExist()));
                }

                break;

                case 1:
                //hero
                HeroItemData heroVO = null;
                XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(item.getValue(), out heroVO);
                if (heroVO != null)
                {
                    if (igroneColor)
                    {
                        l.Add(LocalizationManager.Instance.GetLocText(heroVO.name));
                    }
                    else
                    {
                        l.Add(ColoredFormat(LocalizationManager.Instance.GetLocText(heroVO.name), item.getIsExist()));
                    }
                }
                else
                {
                    l.Add(string.Empty);
                }
                break;

                case 2:
                //patch
                PatchResData resVO = null;
                XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.TryGetValue(item.getValue(), out resVO);
                if (resVO != null)
                {
                    l.Add(LocalizationManager.Instance.GetLocText(resVO.Name));
                }
                else
                {
                    l.Add(string.Empty);
                }
                break;

                case 3:
                //monster
                MonsterData monsterVO = null;
                XMLManager.Instance.MonsterXmlClass.MonstersDict.TryGetValue(item.getValue(), out monsterVO);
                if (monsterVO != null)
                {
                    l.Add(LocalizationManager.Instance.GetLocText(monsterVO.Name));
                }
                else
                {
                    l.Add(string.Empty);
                }
                break;

                case 5:
                //item
                l.Add(string.Empty);
                break;

                case 6:
                //title
                l.Add(string.Empty);
                break;

                case 7:
                //carbon No
                SubCarbonData subCarbonVO = XMLManager.Instance.CarbonXmlClass.GetSubCarbonByID(item.getValue());
                if (subCarbonVO != null)
                {
                    l.Add(LocalizationManager.Instance.GetLocText(subCarbonVO.name));
                }
                else
                {
                    l.Add(string.Empty);
                }
                break;

                default:
                l.Add(string.Empty);
                break;
            }
        }

        string originalText = LocalizationManager.Instance.GetLocText(no);

        try
        {
            // string.Format throws when the text uses a placeholder index past the argument count.
            // The error is logged and an empty string is returned. For example, "{0} x{1}" with
            // entries (1, hero number) and (0, "3") gives the hero's name followed by " x3".
            result = string.Format(originalText, l.ToArray());
        }
        catch (Exception err)
        {
            Debug.LogError(err);
        }

        return result;
    }
}
