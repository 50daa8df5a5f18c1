/*
 * Parses arena rank-reward XML into reward tables keyed by each Property's No string. Each table
 * is a list of rank bands (RankMin to RankMax) with the items granted for that band. Data must be
 * set first, and both MPlotTriggerDic and GetArenaItemData parse lazily through Config. Config
 * sets Configed only after ConfigData finishes, so a parse that throws is retried on the next
 * access.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ArenaGymRankRewardXmlVO : BaseXmlVO
{
    public string XmlName = "ArenaLevelRankReward";

    private string mData;
    public string Data
    {
        set
        {
            mData = value;
        }
    }
    Dictionary<string, ArenaRewadItem> mPlotTriggerDic;

    /// <summary>
    /// Returns the live dictionary field itself, so callers that modify it change what
    /// GetArenaItemData later returns.
    /// </summary>
    public Dictionary<string, ArenaRewadItem> MPlotTriggerDic
    {
        get
        {
            if (!Configed)
                Config();

            return mPlotTriggerDic;
        }
    }

    public override void Config()
    {
        if (!Configed)
        {
            ConfigData();
            Configed = true;
        }
    }

    void ConfigData()
    {
        mPlotTriggerDic = new Dictionary<string, ArenaRewadItem>();

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(mData);

        // If the root element is not named after XmlName, SelectSingleNode returns null and the
        // following SelectNodes call throws.
        XmlNode elementVersion = xml.SelectSingleNode(XmlName);
        XmlElement xmlElement = (XmlElement)elementVersion;
        XmlNodeList nodeList = elementVersion.SelectNodes("Property");

        foreach (XmlNode node in nodeList)
        {
            XmlElement element = node as XmlElement;
            string No = element.GetAttribute("No");
            ArenaRewadItem arenaReward = new ArenaRewadItem();
            arenaReward.mTriggerIndex = No;
            arenaReward.itemList = new List<ItemList>();
            XmlNodeList childNodeList = node.SelectNodes("Level");
            foreach (XmlNode childNode in childNodeList)
            {
                XmlElement chileElement = childNode as XmlElement;
                string Childindex = chileElement.GetAttribute("No");
                string key=No + Childindex;
                int nDicKey = Int32.Parse(key);
                // Convert.ToInt32 throws a FormatException for a missing or non-numeric RankMin or
                // RankMax, which aborts the whole parse.
                int rankMin = Convert.ToInt32(chileElement.GetAttribute("RankMin"));
                int rankMax = Convert.ToInt32(chileElement.GetAttribute("RankMax"));

                ItemList rewardList = new ItemList();
                rewardList.itemRewardList = new List<ItemRewardList>();
                XmlNodeList childNodeList2 = childNode.SelectNodes("Item");
                foreach (XmlNode childNode2 in childNodeList2)
                {
                    XmlElement childElement2 = childNode2 as XmlElement;
                    int rewardType = Convert.ToInt32(childElement2.GetAttribute("RewardType"));
                    int rewardValue = Convert.ToInt32(childElement2.GetAttribute("RewardValue"));
                    int rewardAmount = Convert.ToInt32(childElement2.GetAttribute("RewardAmount"));
                    ItemRewardList  itemReward= new ItemRewardList();
                    
                    itemReward.RewardType = rewardType;
                    itemReward.RewardValue = rewardValue;
                    itemReward.RewardAmount = rewardAmount;
                    rewardList.itemRewardList.Add(itemReward);
                }
                rewardList.RankMin = rankMin;
                rewardList.RankMax = rankMax;
                // Bands are kept in document order as given, so finding the band for a rank means
                // scanning itemList and testing RankMin and RankMax.
                arenaReward.itemList.Add(rewardList);
            }
            // A repeated Property No makes Add throw.
            mPlotTriggerDic.Add(No, arenaReward);
        }
    }

    public ArenaRewadItem GetArenaItemData(string no)
    {
        // The key is logged on every call, before the lazy parse.
        Debug.Log(no);
        if (!Configed)
        {
            this.Config();
        }
        // An unknown key returns null instead of throwing, so callers must check the result.
        if (mPlotTriggerDic.ContainsKey(no))
        {
            return mPlotTriggerDic[no];
        }

        return null;
    }
}

public class ArenaRewadItem
{
    public string mTriggerIndex;
    public List<ItemList> itemList;
}

public class ItemList
{
    public int RankMin;
    public int RankMax;
    public List<ItemRewardList> itemRewardList;
}

public class ItemRewardList
{
    public int RewardType;
    public int RewardValue;
    public int RewardAmount;
}
