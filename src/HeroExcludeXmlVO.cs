/*
 * Parses hero exclusion XML into HeroExcludeData records keyed by each Property's No. Each record
 * holds a name, a description, a cost type and value, and the ordered No values of the Property's
 * child nodes. ExcludeDict and GetNextHero call Config the first time they are used, so Data must
 * be set before either one. Once Configed is true, the parsed dictionary is kept even if Data is
 * set again. GetNextHero treats each exclusion list as an ordered chain.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

/// <summary>
/// 守卫互斥VO
/// </summary>
public class HeroExcludeXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "HeroExclude";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    ///<summary>
    /// 数据
    /// </summary>
    public string Data
    {
        set
        {
            this.mData = value;
        }
    }

    /// <summary>
    /// Null until Config runs, then filled once per successful load.
    /// </summary>
    private Dictionary<string, HeroExcludeData> m_Dictionary;

    public Dictionary<string, HeroExcludeData> ExcludeDict
    {
        get
        {
            if (!this.Configed)
            {
                this.Config();
            }

            return this.m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!this.Configed)
        {
            this.m_Dictionary = new Dictionary<string, HeroExcludeData>();

            XmlDocument document = new XmlDocument();
            // Missing or malformed XML throws here before Configed is set, so the next access
            // tries the load again.
            document.LoadXml(this.mData);

            XmlNodeList nodelist = document.SelectNodes(this.XmlName + "/Property");

            foreach (XmlNode node in nodelist)
            {
                string no = node.Attributes.GetNamedItem("No").Value;

                HeroExcludeData data = new HeroExcludeData();
                data.No = no;
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                data.Desc = node.Attributes.GetNamedItem("Desc").Value;
                data.CostType = int.Parse(node.Attributes.GetNamedItem("Type").Value);
                data.CostValue = int.Parse(node.Attributes.GetNamedItem("Value").Value);
                data.ExcludeList = new List<string>();

                XmlNodeList childlist = node.ChildNodes;

                // Child nodes are read in document order, and GetNextHero depends on that order.
                foreach (XmlNode cNode in childlist)
                {
                    string cNo = cNode.Attributes.GetNamedItem("No").Value;
                    data.ExcludeList.Add(cNo);
                }

                // A repeated No makes Add throw ArgumentException, which ends the load with
                // Configed still false.
                this.m_Dictionary.Add(no, data);
            }

            this.Configed = true;
        }
    }

    /// <summary>
    /// 获取传入英雄的关联图中的下一个英雄 没有则么有返回string.empty
    /// </summary>
    /// <param name="strNo">英雄ID</param> 
    public string GetNextHero(string strNo)
    {
        string nextNo = string.Empty;
        // Stops at the first list that contains strNo. For the list [a, b, c], "b" gives "c",
        // while "c" gives empty and later entries are not searched.
        foreach (HeroExcludeData data in this.ExcludeDict.Values)
        {
            for (int i = 0; i < data.ExcludeList.Count; i++)
            {
                if (strNo == data.ExcludeList[i])
                {
                    if (i + 1 < data.ExcludeList.Count)
                    {
                        return data.ExcludeList[i + 1];
                    }
                    return nextNo;
                }
            }
        }
        return nextNo;
    }
}

/// <summary>
/// Plain record filled by HeroExcludeXmlVO.Config.
/// </summary>
public class HeroExcludeData
{
    public string No;
    public string Name;
    public List<string> ExcludeList;
    public int CostType;
    public int CostValue;
    public string Desc;
}
