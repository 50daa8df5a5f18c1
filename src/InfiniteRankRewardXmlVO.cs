/*
 * Reads rank reward bands from the XML set through Data into a list kept in document order, and
 * finds the band that covers a given rank. TryGetRewardData runs Config lazily, so Data must be
 * set before the first lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class InfiniteRankRewardXmlVO : BaseXmlVO
{
    public string XmlName = "InfiniteRankReward";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    /// <summary>
    /// A list rather than a dictionary, because lookup is by range membership, not by key.
    /// </summary>
    private List<InfiniteRankRewardData> mRankRewardList;

    public override void Config()
    {
        if (this.Configed == false)
        {
           mRankRewardList = new List<InfiniteRankRewardData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                string No = node.Attributes.GetNamedItem("No").Value;

                string Name = node.Attributes.GetNamedItem("Name").Value;

                int rankMin = int.Parse(node.Attributes.GetNamedItem("RankMin").Value);
                int rankMax = int.Parse(node.Attributes.GetNamedItem("RankMax").Value);
                int gold = int.Parse(node.Attributes.GetNamedItem("Gold").Value);
                int coin = int.Parse(node.Attributes.GetNamedItem("Coin").Value);
                int infiniteCoin = int.Parse(node.Attributes.GetNamedItem("InfiniteCoin").Value);

                InfiniteRankRewardData data = new InfiniteRankRewardData();
                data.No = No;
                data.Name = Name;
                data.RankMin = rankMin;
                data.RankMax = rankMax;
                data.Gold = gold;
                data.Coin = coin;
                data.InfiniteCoin = infiniteCoin;

                // Bands are not checked for overlaps or gaps, so the order in which they are added
                // here decides which band wins in TryGetRewardData.
                mRankRewardList.Add(data);
            }
            this.Configed = true;
        }
    }

    //尝试通过排名获取奖励
    public InfiniteRankRewardData TryGetRewardData(int rank)
    {
        if (this.Configed == false)
        {
            this.Config();
        }
        InfiniteRankRewardData data = null;
        // Linear scan that stops at the first match. With overlapping bands 1-10 and 5-20, rank 7
        // gets the first band; a rank that no band covers returns null.
        for (int i = 0; i < mRankRewardList.Count; i++)
        {
            if (mRankRewardList[i].IsMatch(rank))
            {
                data = mRankRewardList[i];
                break;
            }
        }
        return data;
    }
}
