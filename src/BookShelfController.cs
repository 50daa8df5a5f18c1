/*
 * Builds one shelf page of hero books and sends clicks on them back to the owning hero screen.
 * Init must run first to set the root that supplies the hero series list, the book prefab, icon
 * lookup and shared state. ShowBookOfThisShelf then starts a coroutine chain that builds one book
 * per frame through LoadOneHero. Each book gets its fragment slider, three equipment slots through
 * SetEquip, level, name, troop and color label, and its slot states are stored in the root's
 * mEquipState. After the last book, InitEvent and the root's guide check run, and ClickEvent later
 * reads the hero number back out of the clicked object's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BookShelfController : UIController {
    /// <summary>
    /// Prefix of the name given to each icon and book object; ClickEvent relies on the
    /// underscore-separated layout built in LoadOneHero.
    /// </summary>
    public const string heroItemName = "HeroId";

    public UIC_5_Heros mRoot;
    /// <summary>
    /// ShowBookOfThisShelf logs an error and builds nothing until Init has set this.
    /// </summary>
    public bool mInited = false;

    public GameObject mChildRoot;
    public UIGrid mGrid;
    public int mPageIndex;
    /// <summary>
    /// Client data, fetched on first use in LoadOneHero and reused afterwards.
    /// </summary>
    private ClientData cd;

    public void Init(UIC_5_Heros eventRoot, int page)
    {
        mRoot = eventRoot;
        mPageIndex = page;
        mInited = true;
    }

    void OnDestroy()
    {
        TaijiTools.ClearAllChildBut(mChildRoot.transform, "XXOO",	new TaijiTools.DestroyDelgate(Object.Destroy));
    }

    public void ShowBookOfThisShelf()
    {
        // The cleanup runs before the Init check, so even an uninitialized call empties the page.
        TaijiTools.ClearAllChildBut(mChildRoot.transform, "XXOO",	new TaijiTools.DestroyDelgate(Object.Destroy));
        if (!mInited)
        {
            Debug.LogError("not inited");
            return;
        }
        // On the root's first build, mEquipState is replaced with an empty dictionary; every later
        // call keeps adding to that same dictionary.
        if (mRoot.first)
        {
            mRoot.first = false;
            mRoot.mEquipState = new Dictionary<string, string[]>();
        }
        startIndex = 0;
        // The end is read once here, so heroes added to the list after this call are not built in
        // this pass.
        endIndex = mRoot.mHeroSeriesList.Count;
        StartCoroutine(LoadHeroOneByOne());
    }
    int startIndex;
    int endIndex;
    /// <summary>
    /// Waits one frame, builds the hero at startIndex, then starts a fresh copy of itself, so books
    /// appear one per frame. With three heroes, frames one to three build indices 0, 1 and 2. The
    /// fourth copy finds 3 == 3 and, without waiting, runs InitEvent and the root's guide check.
    /// </summary>
    IEnumerator LoadHeroOneByOne()
    {
        if (startIndex < endIndex)
        {
            yield return null;
            LoadOneHero();
            StartCoroutine(LoadHeroOneByOne());
        }
        else
        {
            InitEvent();
            if (mRoot!=null)
            {
                mRoot.CheckUserGuide();
            }
        }
    }
    /// <summary>
    /// Builds the book for mRoot.mHeroSeriesList[startIndex]. Every exit, including the
    /// missing-icon return, must advance startIndex, or the chain in LoadHeroOneByOne never reaches
    /// its end.
    /// </summary>
    private void LoadOneHero()
    {
        int curIndex = startIndex;

        HeroSeries curHeroSeries = mRoot.mHeroSeriesList[curIndex];

        string heroNo = curHeroSeries.Data.no;

        GameObject bookObj = (GameObject)Instantiate(mRoot.mBookShelfItemPrefab);
        TaijiTools.AddChildTo(mChildRoot.transform, bookObj.transform, new Vector3(0f, 0f, 0f), Vector3.zero, Vector3.one * 1f);
        bookObj.SetActive(true);
        Object heroHughFullIcon = null;
        string heroSpriteName = string.Empty;

        mRoot.GetHeroHugeFullIcon(heroNo, ref heroHughFullIcon, ref heroSpriteName);

        // With no icon the method only advances startIndex: the book added above keeps its prefab
        // content and this hero gets no mEquipState entry.
        if (heroHughFullIcon == null)
        {
            Debug.LogError(heroHughFullIcon);
            startIndex++;
            return;
        }

        GameObject heroHughFullIconObj = (GameObject)Instantiate(heroHughFullIcon);

        heroHughFullIconObj.SetActive(true);
        TaijiTools.AddChildTo(bookObj.transform, heroHughFullIconObj.transform, new Vector3(0f, -50f, -6f), Vector3.zero, Vector3.one * 0.6f);
        // Example: index 7, hero number 1005 and series number 2 give HeroId_007_1005_2.
        // ClickEvent splits on '_' and takes the third part, so hero numbers must not contain an
        // underscore.
        heroHughFullIconObj.name = heroItemName + "_" + curIndex.ToString("D3") + "_" + heroNo + "_" + curHeroSeries.ServerData.getSeriesNo();

        HeroHughFullIcon icon = heroHughFullIconObj.GetComponent<HeroHughFullIcon>();

        icon.SetData(heroNo, heroSpriteName, false);

        if (curHeroSeries.ServerData.getStatus() == 3) //如果武将未解锁，则将其图标置灰
        {
            // Every tinted widget gets the same grey, 100/255 ≈ 0.39 per channel, at full alpha.
            var grey = 100;
            Color c = new Color(grey / 255.0f, grey / 255.0f, grey / 255.0f, 1f);

            icon.BG.color = c;
            icon.Branch.color = c;
            icon.HeroIcon.color = c;

            for (int i = 0; i < icon.Star.Length; ++i)
            {
                icon.Star[i].color = c;
            }
            icon.BladeLeft1.GetComponent<UISprite>().color = c;
            icon.BladeLeft2.GetComponent<UISprite>().color = c;
            icon.BladeLeft3.GetComponent<UISprite>().color = c;
            icon.BladeRight1.GetComponent<UISprite>().color = c;
            icon.BladeRight2.GetComponent<UISprite>().color = c;
            icon.BladeRight3.GetComponent<UISprite>().color = c;
            icon = null;
        }
        heroHughFullIcon = null;

        // The book takes the icon's name, so it carries the same parseable fields that ClickEvent
        // reads.
        bookObj.name = heroHughFullIconObj.name;
        #region 获取并设置数值
        // Text between an NGUI [RRGGBB] tag and [-] is drawn in that color. Aka is parsed as an
        // integer and zero-padded, so 7 becomes No.007.
        string serialNum = "[452916]No." + (int.Parse(curHeroSeries.Data.Aka)).ToString("D3") + "[-]";
        string heroName = "[452916]" + XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(curHeroSeries.Data.name) + "[-]";
        string heroLevel = string.Empty;
        heroLevel = curHeroSeries.ServerData.getHeroLevel().ToString();

        // One state per equipment slot, filled by SetEquip at the index taken from each slot's
        // name and stored in mEquipState under the hero number.
        string[] equipState = new string[3];

        BookShelfItem bookItem = bookObj.GetComponent<BookShelfItem>();

        GameObject slider = bookItem.Slider;
        GameObject equip0 = bookItem.Equip0;
        GameObject equip1 = bookItem.Equip1;
        GameObject equip2 = bookItem.Equip2;
        UILabel Level = bookItem.Level;
        GameObject LevelKuang = bookItem.LevelKuang;
        UILabel heroNameLabel = bookItem.HeroName;
        UISprite troops = bookItem.Troops;
        UISprite color = bookItem.Color_Label;

        bookItem = null;

        string equipsJson = curHeroSeries.ServerData.getEquips();
        // Comma-separated per-slot values; SetEquip reads indices 0 to 2, so three fields are
        // expected.
        string[] equips = equipsJson.Split(',');
        if (cd == null)
        {
            cd = Client.Instance().Data;
        }
        if (curHeroSeries.ServerData.getStatus() == 3)
        {
            slider.SetActive(true);
            int fragCount = 0;
            // Finds this hero's fragment count by mapping each owned fragment number to its hero
            // number through the patch config. The count stays 0 when nothing matches.
            for (int i = 0, imax = cd.FragmentInfoList.Count; i < imax; i++)
            {
                string pid = XMLManager.Instance.PatchResConfigXmlClass.PatchResDict[cd.FragmentInfoList[i].getFragmentNo().ToString()].HeroNo;
                if (curHeroSeries.ServerData.getHeroNo() == int.Parse(pid))
                {
                    fragCount = cd.FragmentInfoList[i].getFragmentNum();
                    break;
                }
            }
            // fragNeed is a float, so the ratio is not integer division. 12 of 30 gives 0.4, the
            // label 12/30 and a hidden effect. 30 of 30 gives 1, which switches to the ready text
            // and effect that ClickEvent later tests for.
            float fragNeed = XMLManager.Instance.HeroXmlVOClass.HeroDict[curHeroSeries.ServerData.getHeroNo().ToString()].FragmentNum;
            slider.GetComponent<UISlider>().sliderValue = fragCount / fragNeed;
            UILabel sliderLabel = slider.GetComponentInChildren<UILabel>();
            if ((fragCount / fragNeed) < 1f)
            {
                sliderLabel.text = fragCount.ToString() + "/" + fragNeed.ToString();
                slider.transform.FindChild("TeXiao").gameObject.SetActive(false);
            }
            else
            {
                sliderLabel.text = "可兑换";
                slider.transform.FindChild("TeXiao").gameObject.SetActive(true);
            }
        }

        // The hero's configured equipment numbers, comma-separated in slot order; SetEquip uses
        // entry k for the level check on a have slot.
        string equipmets = XMLManager.Instance.HeroXmlVOClass.HeroDict[curHeroSeries.ServerData.getHeroNo().ToString()].Equipments;
        SetEquip(equip0, curHeroSeries, equipmets, equips, ref equipState);
        SetEquip(equip1, curHeroSeries, equipmets, equips, ref equipState);
        SetEquip(equip2, curHeroSeries, equipmets, equips, ref equipState);

        // Level 0 hides both the number and its frame.
        if (!heroLevel.Equals("0"))
        {
            Level.gameObject.SetActive(true);
            Level.text = heroLevel;
            LevelKuang.SetActive(true);
        }
        else
        {
            Level.gameObject.SetActive(false);
            LevelKuang.SetActive(false);
        }

        heroNameLabel.text = heroName;
        int soldierNo = curHeroSeries.ServerData.getSoldierNo();
        // Soldier number 0 leaves the troop sprite as the prefab set it. Otherwise the troop
        // config gives an icon id, which the troop resource config turns into a sprite name.
        if (soldierNo != 0)
        {
            string trroIcon = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[soldierNo.ToString()].Icon;
            string troopIconName = XMLManager.Instance.TroopResConfigXmlClass.GetTroopResConfigData(int.Parse(trroIcon)).SpriteName;
            troops.spriteName = troopIconName;
            troops.MakePixelPerfect();
        }
        if (color != null)
        {
            XMLManager.Instance.HeroColorConfigClass.SetColorLable(curHeroSeries.Data.labelColor.ToString(), ref color);
        }

        #endregion

        // Dictionary.Add throws on a duplicate key, so each hero number can be added only once per
        // dictionary created in ShowBookOfThisShelf.
        mRoot.mEquipState.Add(curHeroSeries.ServerData.getHeroNo().ToString(), equipState);

        if (heroHughFullIconObj.GetComponent<UIPanel>() != null)
        {
            Destroy(heroHughFullIconObj.GetComponent<UIPanel>());
        }

        // mCanUpgrade keeps the first book, across all shelves sharing the root, whose hero is
        // below its maximum level; later books never replace it.
        int haveLvl = curHeroSeries.ServerData.getHeroLevel();
        int maxLvl = RoleDataService.Instance.GetHeroMaxLevel(curHeroSeries.Data);
        //炼化
        if (mRoot.mCanUpgrade == null && haveLvl < maxLvl)
        {
            mRoot.mCanUpgrade = bookObj;
        }

        // The grid is laid out again after each book, so it fills in as the coroutine adds them.
        mGrid.Reposition();
        startIndex++;
    }

    /// <summary>
    /// Sets up one equipment slot and writes its state to states[k]. k is the slot's name after its
    /// first five characters, so Equip2 gives 2. Locked heroes (status 3) hide the slot and store
    /// an empty state. An equipment number shows its icon and a quality frame, also with an empty
    /// state. have becomes Can when the equipment's required level is at most the hero's level,
    /// otherwise Wei. mix becomes Mix, and an empty value becomes Wu.
    /// </summary>
    private void SetEquip(GameObject child, HeroSeries heroSeries, string equipments, string[] equips, ref string[] states)
    {
        EquipItem ei = child.GetComponent<EquipItem>();

        GameObject Can = ei.Can;
        UISprite Kuang = ei.Kuang;
        GameObject Mix = ei.Mix;
        UISprite Sprite = ei.Sprite;
        GameObject Wei = ei.Wei;
        GameObject Wu = ei.Wu;

        ei = null;

        int k = int.Parse(child.name.Remove(0, 5));
        string state = string.Empty;
        if (heroSeries.ServerData.getStatus() == 3)
        {
            child.SetActive(false);
        }
        else if (!(equips[k] == string.Empty | equips[k] == "mix" | equips[k] == "have"))
        {
            string icon = XMLManager.Instance.EquipXmlClass.EquipDict[equips[k]].icon;
            int quality = XMLManager.Instance.EquipXmlClass.EquipDict[equips[k]].quality;
            Sprite.spriteName = icon;
            Sprite.gameObject.SetActive(true);
            Sprite.MakePixelPerfect();
            state = string.Empty;
            // Qualities outside 1 to 5 leave the frame sprite unchanged.
            switch (quality)
            {
                case 1:
                    Kuang.spriteName = "pinzhi-hui";
                    break;
                case 2:
                    Kuang.spriteName = "pinzhi-lv";
                    break;
                case 3:
                    Kuang.spriteName = "pinzhi-lan";
                    break;
                case 4:
                    Kuang.spriteName = "pinzhi-zi";
                    break;
                case 5:
                    Kuang.spriteName = "pinzhi-huang";
                    break;
            }
        }
        else if (equips[k] == "have")
        {
            string equipNo = equipments.Split(',')[k];
            int level = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo].level;
            int r = heroSeries.ServerData.getHeroLevel();
            if (level <= r)
            {
                Can.SetActive(true);
                state = "Can";
                // The parent of the first slot anywhere that reaches Can becomes the root's guide
                // target; later ones do not replace it.
                if (mRoot.mGuideHero == null)
                {
                    mRoot.mGuideHero = child.transform.parent.gameObject;
                }
            }
            else
            {
                Wei.SetActive(true);
                state = "Wei";
            }
        }
        else if (equips[k] == "mix")
        {
            Mix.SetActive(true);
            state = "Mix";
        }
        else
        {
            state = "Wu";
        }
        states[k] = state;
    }
    /// <summary>
    /// Takes the hero number from the third underscore part of the sender's name. It builds a
    /// HeroSeries from the hero config and the client's hero state, and reads the fragment state
    /// from the sender's active Slider child. All of this goes to the root unless the hero's status
    /// is 4.
    /// </summary>
    protected override void ClickEvent(GameObject sender)
    {
        string[] bookNumberStrs = sender.name.Split('_');
        string bookNumberStr = bookNumberStrs[2];
        long bookNumber = long.Parse(bookNumberStr);

        HeroSeries heroSeries = null;
        heroSeries = new HeroSeries();
        // An unknown hero number leaves Data null, which is logged and ends the click.
        XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(bookNumberStr, out heroSeries.Data);

        if (heroSeries.Data == null)
        {
            Debug.LogError(heroSeries.Data);
            return;
        }
        heroSeries.ServerData = GetHeroInfoFromHeroId(bookNumber);

        bool hadEnough = false;
        string fragNo = string.Empty;
        // Only a direct child named Slider that is active counts. The ready text sets hadEnough,
        // and any other text, such as 12/30, is passed on as fragNo. With no active slider both
        // keep their defaults.
        for (int i = 0; i < sender.transform.childCount; i++)
        {
            GameObject slider = sender.transform.GetChild(i).gameObject;
            if (slider.name == "Slider" & slider.activeSelf)
            {
                string sliderState = slider.GetComponentInChildren<UILabel>().text;
                if (sliderState.Equals("可兑换"))
                {
                    hadEnough = true;
                }
                else
                {
                    hadEnough = false;
                    fragNo = sliderState;
                }
            }
        }
        string fragNumber = string.Empty;
        // Takes the first patch config key, in dictionary order, whose hero number equals the
        // parsed string; it stays empty when nothing matches.
        foreach (string key in XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.Keys)
        {
            if (XMLManager.Instance.PatchResConfigXmlClass.PatchResDict[key].HeroNo.Equals(bookNumberStr))
            {
                fragNumber = key;
                break;
            }
        }
        if (heroSeries.ServerData.getStatus() != 4)
        {
            // The number is rebuilt from the long, so leading zeros in the name part are dropped:
            // 0105 becomes 105.
            mRoot.ClickHero(bookNumber.ToString(), heroSeries, hadEnough, fragNo, fragNumber);
        }
    }
    /// <summary>
    /// Linear scan of the client's hero state list; returns the first entry with a matching hero
    /// number, or null when none matches.
    /// </summary>
    private QueryHeroInfoRe GetHeroInfoFromHeroId(long heroId)
    {
        QueryHeroInfoRe heroServerInfo = null;
        foreach (QueryHeroInfoRe rh in Client.Instance().Data.HeroStateList)
        {
            long realNo = rh.getHeroNo();
            if (realNo == heroId)
            {
                heroServerInfo = rh;
                break;
            }
        }
        return heroServerInfo;
    }
}
