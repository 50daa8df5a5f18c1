/*
 * Reads hero upgrade XML into a list of coin costs in which index i holds the cost for level i +
 * 1, and looks up the cost for a given level. Level2ExpMapList and GetCostForNextLevel call Config
 * the first time they are used, so Data must be set first.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

/// <summary>
/// 英雄升级配置
/// </summary>
public class HeroUpgradeXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "HeroUpgrade";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    ///<summary>
    /// 数据
    /// </summary>
    public string Data
    {
        // Only stored; parsing waits for the first list access or cost lookup.
        set
        {
            this.mData = value;
        }
    }

    /// <summary>
    ///  当前等级升级所需经验
    /// </summary> 
    private List<int> level2ExpMapList = new List<int>();

    public List<int> Level2ExpMapList
    {
        get
        {
            if (!this.Configed)
            {
                this.Config();
            }

            return this.level2ExpMapList;
        }
    }


    public override void Config()
    {
        if (!this.Configed)
        {
            // Replaces the list the field started with, so a retried load begins empty.
            this.level2ExpMapList = new List<int>();

            XmlDocument document = new XmlDocument();
            document.LoadXml(this.mData);

            XmlNodeList nodelist = document.SelectNodes(this.XmlName + "/Property");
            foreach (XmlNode node in nodelist)
            {
                int no = int.Parse(node.Attributes.GetNamedItem("No").Value);
                int expCost = int.Parse(node.Attributes.GetNamedItem("CoinsCost").Value);
                // Entries must arrive numbered 1, 2, 3 in order. For example, No values 1, 2, 4
                // give [cost1, cost2] and log No 4, and every later entry is also rejected because
                // Count stays 2.
                if (no == (this.level2ExpMapList.Count + 1))
                {
                    this.level2ExpMapList.Add(expCost);
                }
                else
                {
                    Debug.LogError("no=" + no + " and count is " + this.level2ExpMapList.Count + " at cost " + expCost);
                }
            }

            this.Configed = true;
        }
    }

    /// <summary>
    /// 获取当前等级升级所需要的经验
    /// </summary>
    /// <param name="curLevel">
    /// 当前等级</param>
    /// <returns>
    /// 升级所需的经验</returns>
    public int GetCostForNextLevel(int curLevel)
    {
        if (!this.Configed)
        {
            this.Config();
        }

        // Returned when no cost applies. With 3 entries, curLevel 2 returns list[1], while
        // curLevel 3 or higher returns int.MaxValue.
        int expCost = int.MaxValue;
        if (curLevel < this.level2ExpMapList.Count)
        {
            // The curLevel - 1 index requires curLevel to be at least 1.
            expCost = this.level2ExpMapList[curLevel - 1];
        }

        return expCost;
    }


}
