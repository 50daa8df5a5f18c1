/*
 * Manages the four-position hero formation. mFormationSequence holds the hero ids, and each
 * position has a slot whose child icon object is named after its hero id. Heroes enter through
 * InitFormationWithHeroIds, InitNPCHelpFormationWithHeroIds or a selection-area toggle. Each entry
 * is checked by CanAddHero, which allows one hero per soldier type. Removal, drags and placements
 * rebuild the sequence from the slot children in RefreshFormationInfo. That method persists the
 * formation (unless in NPC-help mode) and pushes it to the client data.
 */
using UnityEngine;
using System.Collections.Generic;

public class HFHeroFormationInfo : MonoBehaviour
{
    public GameObject mHeroInFormationObject;
    /// <summary>
    /// Slots line up with positions in mFormationSequence. RefreshFormationInfo and TryAddHero read
    /// slots 0–3 by index, so at least four slots are expected.
    /// </summary>
    public DAS_HeroSlot[] mHeroFormationSlots;

    /// <summary>
    /// There are four entries. 0 marks an empty position, -1 stands for the NPC helper, and any
    /// other value is a hero id.
    /// </summary>
    private List<long> mFormationSequence;

    public HeroFormation mHost;

    private ClientData clientData;
    /// <summary>
    /// Client.Instance().Data is fetched on first use and cached in clientData.
    /// </summary>
    private ClientData mClientData
    {
        get
        {
            if (null == clientData)
            {
                clientData = Client.Instance().Data;
            }
            return clientData;
        }
    }

    /// <summary>
    /// Four zeros are added here, so positions can be indexed even before any Init method runs.
    /// </summary>
    void Awake()
    {
        mFormationSequence = new List<long>();
        for (int i = 0; i < 4; i++)
        {
            mFormationSequence.Add(0);
        }
    }

    /// <summary>
    /// The clicked slot's icon object is named after its hero id (see GetHeroIconObjectById).
    /// Parsing that name lets the click be forwarded to the selection list as if that hero had been
    /// clicked there.
    /// </summary>
    void SlotOnClicked(DAS_BaseSlot slot)
    {
        if (null != slot && null != slot.mItem)
        {
            long heroId = long.Parse(slot.mItem.gameObject.name);
            mHost.mSelections.SimClickSelectionWithHeroId(heroId);
        }
    }

    /// <summary>
    /// A drag moves icon objects between slots. The sequence is rebuilt from the slots so it
    /// matches what is now displayed.
    /// </summary>
    void SlotDragChanged()
    {
        RefreshFormationInfo();
    }

    /// <summary>
    /// Handlers are set to null, so the += in the Init methods does not stack duplicate
    /// subscriptions. Each icon is moved out of its slot before Destroy, which only takes effect at
    /// the end of the frame.
    /// </summary>
    public void ClearFormationInfo()
    {
        mFormationSequence.Clear();
        for (int i = 0; i < 4; i++)
        {
            mFormationSequence.Add(0);
        }

        for (int i = 0; i < mHeroFormationSlots.Length; i++)
        {
            Transform item = mHeroFormationSlots[i].mItem;
            if (item != null)
            {
                item.parent = transform;
                Destroy(item.gameObject);
            }
            mHeroFormationSlots[i].mItemChanged = null;
            mHeroFormationSlots[i].mOnClickEvent = null;
            mHeroFormationSlots[i].mItem = null;
        }

    }

    /// <summary>
    /// Slot handlers are always re-attached. The heroes are placed only when exactly four ids
    /// arrive; otherwise the formation stays empty and the client data is not updated. Ids of 0 are
    /// skipped. Because CanAddHero compares each hero with those already placed, a later hero that
    /// shares a soldier type with an earlier one is left out.
    /// </summary>
    public void InitFormationWithHeroIds(List<long> heroIds)
    {
        ClearFormationInfo();

        //Init with heroIds
        for (int i = 0; i < mHeroFormationSlots.Length; i++)
        {
            // Colliders are re-enabled here so the slots accept clicks and drags. The NPC-help
            // variant does not touch them.
            mHeroFormationSlots[i].GetComponent<BoxCollider>().enabled = true;
            mHeroFormationSlots[i].mItemChanged += SlotDragChanged;
            mHeroFormationSlots[i].mOnClickEvent += SlotOnClicked;
        }

        if (heroIds.Count != 4)
        {
            return;
        }

        for (int i = 0; i < mFormationSequence.Count; ++i)
        {
            TryAddHeroAt(heroIds[i], i);
        }

        // 上阵列表更新
        mClientData.UpdateOutHeroInfoList(mFormationSequence);
    }

    /// <summary>
    /// The NPC-help formation takes exactly one id at position 0. Any other count logs an error and
    /// leaves the formation cleared.
    /// </summary>
    public void InitNPCHelpFormationWithHeroIds(List<long> heroIds)
    {
        ClearFormationInfo();

        //Init with heroId
        for (int i = 0; i < mHeroFormationSlots.Length; i++)
        {
            mHeroFormationSlots[i].mItemChanged += SlotDragChanged;
            mHeroFormationSlots[i].mOnClickEvent += SlotOnClicked;
        }

        if (heroIds.Count != 1)
        {
            Debug.LogError("NPC协助的上阵列表count必须是1");
            return;
        }

        // 上阵列表更新
        mFormationSequence[0] = heroIds[0];
        // The id is written into position 0 before this call. TryAddHeroAt places an icon only
        // when that position holds 0 or -1.
        TryAddHeroAt(heroIds[0], 0);
        mClientData.UpdateOutHeroInfoList(mFormationSequence);
    }

    /// <summary>
    /// Toggles a hero picked in the selection area. The result is false when the hero was removed
    /// or could not be added. It is true when the hero was added, or when it was listed but the
    /// removal failed.
    /// </summary>
    public bool HandleHeroSelectedInSelectionsArea(long heroId)
    {
        bool result = false;
        if (mFormationSequence.Contains(heroId))
        {
            bool tryRemoveResult = TryRemoveHero(heroId);
            if (tryRemoveResult == true)
            {
                result = false;
            }
            else
            {
                result = true;
            }
        }
        else if (TryAddHero(heroId, true))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        // The guide step is re-checked after every toggle, but only while the guide object exists
        // and the validity check returns 0.
        if (null != UserGuide.Instance.SUBCARBON && Client.Instance().Data.IsOutHeroInfoListValid(false) == 0)
        {
            UserGuide.Instance.SUBCARBON.CheckUserGuide();
        }

        return result;
    }

    /// <summary>
    /// 向第一个空位置加入一个上阵英雄
    /// </summary>
    /// <param name="heroId"></param>
    bool TryAddHero(long heroId, bool refreshNow = false)
    {
        // Unlike TryAddHeroAt, only a position holding 0 counts as free; -1 is treated as
        // occupied.
        bool result = false;

        // 无效heroId
        if (0 == heroId)
        {
            return result;
        }

        // 判断可否上阵
        if (!CanAddHero(heroId))
        {
            return result;
        }

        // addSucceed only records that an empty position existed, even if no icon could be shown
        // there. The full-formation prompt appears only when all four positions are non-zero.
        bool addSucceed = false;
        // 添加新英雄
        for (int i = 0; i < mFormationSequence.Count; ++i)
        {
            if (0 == mFormationSequence[i])
            {
                mFormationSequence[i] = heroId;
                DAS_HeroSlot heroSlot = mHeroFormationSlots[i];
                if (null != heroSlot)
                {
                    // 从英雄空位移除已有的英雄
                    if (null != heroSlot.mItem)
                    {
                        /// 立刻删除并销毁两个 BtnHeroSelection 关系，同时隐藏HeroIcon
                        /// 否则会因为延迟销毁，而导致GetBackHeroIcon 里得到的children是错误的
                        Transform nextStep = heroSlot.mItem;
                        heroSlot.mItem = null;
                        nextStep.parent = transform;
                        GameObject.Destroy(nextStep.gameObject);
                    }

                    // A fresh icon object, named after the hero id, is placed at the slot's origin
                    // with unit scale. RefreshFormationInfo later reads the id back from that
                    // name.
                    HFHeroIconShow heroIconShow = GetHeroIconObjectById(mFormationSequence[i]);
                    heroIconShow.transform.parent = heroSlot.transform;
                    heroIconShow.transform.localPosition = Vector3.zero;
                    heroIconShow.transform.localScale = Vector3.one;
                    if (null != mClientData)
                    {
                        QueryHeroInfoRe heroInfoRe = mClientData.TryGetHeroInfoReById(mFormationSequence[i]);
                        if (null != heroInfoRe)
                        {
                            // Fight type 3 shows HP and MP bars on the icon.
                            heroIconShow.InitHero(heroInfoRe, mHost.mCurrentFightType == 3);
                            heroIconShow.SetState(HFHeroIconShow.State.Normal);
                            heroIconShow.gameObject.SetActive(true);

                            heroSlot.mItem = heroIconShow.transform;
                            result = true;

                            if (refreshNow)
                            {
                                RefreshFormationInfo();
                            }
                        }
                    }
                }
                addSucceed = true;
                break;
            }
        }

        if (!addSucceed)
        {
            // 上阵英雄数量已达上限，不能上阵
            PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-2"), false);
        }

        return result;
    }

    /// <summary>
    /// Places a hero at a fixed position, used when loading a saved or NPC formation. The position
    /// must hold 0 or -1. For -1, the NPC helper's info is used. If no hero info is found, the
    /// position is reset to 0 and the new icon is destroyed, so nothing is left half-placed.
    /// </summary>
    bool TryAddHeroAt(long heroId, int index, bool refreshNow = false)
    {
        bool result = false;

        // 无效heroId
        if (0 == heroId)
        {
            return result;
        }

        // 判断可否上阵
        if (!CanAddHero(heroId))
        {
            return result;
        }

        // 添加新英雄
        if (mFormationSequence[index] == 0 || mFormationSequence[index] == -1)
        {
            mFormationSequence[index] = heroId;
            DAS_HeroSlot heroSlot = mHeroFormationSlots[index];
            if (null != heroSlot)
            {
                // 从英雄空位移除已有的英雄
                if (null != heroSlot.mItem)
                {
                    /// 立刻删除并销毁两个 BtnHeroSelection 关系，同时隐藏HeroIcon
                    /// 否则会因为延迟销毁，而导致GetBackHeroIcon 里得到的children是错误的
                    Transform nextStep = heroSlot.mItem;
                    heroSlot.mItem = null;
                    nextStep.parent = transform;
                    GameObject.Destroy(nextStep.gameObject);
                }


                HFHeroIconShow heroIconShow = GetHeroIconObjectById(mFormationSequence[index]);
                heroIconShow.transform.parent = heroSlot.transform;
                heroIconShow.transform.localPosition = Vector3.zero;
                heroIconShow.transform.localScale = Vector3.one;
                if (null != mClientData)
                {
                    QueryHeroInfoRe heroInfoRe = null;
                    if (mFormationSequence[index] == -1)
                    {
                        heroInfoRe = Client.Instance().Data.OutNPCHelpHeroInfoRe;
                    }
                    else
                    {
                        heroInfoRe = mClientData.TryGetHeroInfoReById(mFormationSequence[index]);
                    }


                    if (null != heroInfoRe)
                    {
                        heroIconShow.InitHero(heroInfoRe, mHost.mCurrentFightType == 3);
                        heroIconShow.SetState(HFHeroIconShow.State.Normal);
                        heroIconShow.gameObject.SetActive(true);

                        heroSlot.mItem = heroIconShow.transform;
                        result = true;

                        if (refreshNow)
                        {
                            RefreshFormationInfo();
                        }
                    }
                    else
                    {
                        mFormationSequence[index] = 0;
                        heroIconShow.transform.parent = transform;
                        Destroy(heroIconShow.gameObject);
                    }
                }
            }
        }


        return result;
    }

    /// <summary>
    /// Returns true if the candidate's info is not found. Returns false if any occupied position
    /// has no hero info, or holds a different hero of the same soldier type. In fight type 3, a
    /// candidate with HP 0 or below is also rejected.
    /// </summary>
    bool CanAddHero(long heroId)
    {
        bool result = true;

        QueryHeroInfoRe heroInfo2Add = null;
        if (heroId == -1)
        {
            heroInfo2Add = Client.Instance().Data.OutNPCHelpHeroInfoRe;
        }
        else
        {
            heroInfo2Add = mClientData.TryGetHeroInfoReById(heroId);
        }

        if (heroInfo2Add != null)
        {
            // 检查上阵英雄中是否有两个相同兵种的英雄（NO9573）
            for (int i = 0; i < mFormationSequence.Count; ++i)
            {
                if (0 != mFormationSequence[i])
                {
                    QueryHeroInfoRe heroInfo = null;
                    if (mFormationSequence[i] == -1)
                    {
                        heroInfo = Client.Instance().Data.OutNPCHelpHeroInfoRe;
                    }
                    else
                    {
                        heroInfo = mClientData.TryGetHeroInfoReById(mFormationSequence[i]);
                    }

                    if (null == heroInfo)
                    {
                        PromptManager.Instance.ShowText("阵上英雄No：" + mFormationSequence[i].ToString() + "异常，该英雄不能上阵！", false);
                        result = false;
                        return result;
                    }
                    // The entry for the same hero id is skipped, so a hero never conflicts with
                    // itself. For example, two different heroes with the same soldier type cannot
                    // both be placed.
                    if (heroInfo.getHeroId() != heroId && HasSameSoldierType(heroInfo2Add.getSoldierNo(), heroInfo.getSoldierNo()))
                    {
                        // 此兵种阵容中已有上阵英雄，不能上阵
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-52-1"), false);
                        result = false;
                        return result;
                    }
                }
            }

            // 狂暴活动，需要过滤死亡的英雄
            if (result && mHost.mCurrentFightType == 3 && heroInfo2Add.getHp() <= 0)
            {
                result = false;
            }
        }


        return result;
    }
    /// <summary>
    /// A missing troop config for either number counts as the same type, so a hero with an unknown
    /// troop config is blocked whenever any other hero is present.
    /// </summary>
    bool HasSameSoldierType(int troopConfigNo1, int troopConfigNo2)
    {
        bool result = false;
        TroopConfigItemData troopConfig1 = XMLManager.Instance.TroopConfigXmlClass.getTroopConfig(troopConfigNo1.ToString());
        TroopConfigItemData troopConfig2 = XMLManager.Instance.TroopConfigXmlClass.getTroopConfig(troopConfigNo2.ToString());

        if (null == troopConfig1 || null == troopConfig2 || troopConfig1.SoldierType == troopConfig2.SoldierType)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 向英雄空位中查找指定英雄heroId，如果没找到返回false，如果找到则移除指定英雄，返回true
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    bool TryRemoveHero(long heroId)
    {
        // Only the first matching position is cleared. The slot's icon is detached and destroyed
        // before the refresh, so the refresh already sees that slot as empty.
        bool result = false;

        for (int i = 0; i < mFormationSequence.Count; ++i)
        {
            if (mFormationSequence[i] == heroId)
            {
                mFormationSequence[i] = 0;
                DAS_HeroSlot heroSlot = mHeroFormationSlots[i];
                if (null != heroSlot && null != heroSlot.mItem)
                {
                    /// 立刻删除并销毁两个 BtnHeroSelection 关系，同时隐藏HeroIcon
                    /// 否则会因为延迟销毁，而导致GetBackHeroIcon 里得到的children是错误的
                    Transform nextStep = heroSlot.mItem;
                    heroSlot.mItem = null;
                    nextStep.parent = transform;
                    GameObject.Destroy(nextStep.gameObject);
                }
                result = true;

                /// 刷新阵容中英雄的显示
                RefreshFormationInfo();
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 从英雄阵容区得到所有上阵的英雄
    /// </summary>
    void RefreshFormationInfo()
    {
        for (int i = 0; i < mFormationSequence.Count; ++i)
        {
            mFormationSequence[i] = (null == mHeroFormationSlots[i].mItem) ? 0 : long.Parse(mHeroFormationSlots[i].mItem.gameObject.name);
        }


        Debug.LogError("" + mFormationSequence[0] + "=" + mFormationSequence[1] + "=" + mFormationSequence[2] + "=" + mFormationSequence[3]);

        if (!Client.Instance().Data.NPCHelp)
        {
            HeroFormationRW.WriteFormation(RoleDataService.Instance.M_RoleData.m_RoleUID, mHost.mCurrentFightType, mFormationSequence);
        }

        mClientData.UpdateOutHeroInfoList(mFormationSequence);
    }

    /// <summary>
    /// A new instance of the icon prefab is created and named after the id. The caller must parent
    /// it or destroy it. The result is null when no prefab is assigned.
    /// </summary>
    HFHeroIconShow GetHeroIconObjectById(long heroId)
    {
        HFHeroIconShow heroIconShow = null;
        if (null != mHeroInFormationObject)
        {
            GameObject go = Instantiate(mHeroInFormationObject) as GameObject;

            heroIconShow = go.GetComponent<HFHeroIconShow>();

            go.name = heroId.ToString();
        }

        return heroIconShow;
    }
}
