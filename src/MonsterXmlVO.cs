/*
 * Loads monster definitions from the XML set through Data into a dictionary keyed by No.
 * MonstersDict and GetMonsterData both run Config on first use, so either can be the first call
 * once Data is set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class MonsterXmlVO : BaseXmlVO
{
    public string XmlName = "Monster";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    //KEY:No
    private Dictionary<string, MonsterData> m_Dictionary;

    public Dictionary<string, MonsterData> MonstersDict
    {
        get
        {
            if (this.Configed == false)
            {
                this.Config();
            }
            return m_Dictionary;
        }
    }

    /// <summary>
    /// Returns null for an unknown number instead of throwing, unlike indexing MonstersDict
    /// directly.
    /// </summary>
    public MonsterData GetMonsterData(string strNo)
    {
        if (this.Configed == false)
        {
            this.Config();
        }
        if (m_Dictionary.ContainsKey(strNo))
            return (m_Dictionary[strNo]);
        else
            return null;
    }

    public override void Config()
    {
        if (this.Configed == false)
        {
            m_Dictionary = new Dictionary<string, MonsterData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;

                MonsterData data = new MonsterData();
                data.No = no;
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                data.IconNo = node.Attributes.GetNamedItem("IconNo").Value;
                // Level, Exp, CanUse, Sale and Quality use int.Parse, so a non-integer value
                // throws FormatException during the parse.
                data.Level = int.Parse(node.Attributes.GetNamedItem("Level").Value);
                data.Exp = int.Parse(node.Attributes.GetNamedItem("Exp").Value);
                data.CanUse = int.Parse( node.Attributes.GetNamedItem("CanUse").Value);
                data.Sale = int.Parse(node.Attributes.GetNamedItem("Sale").Value);
                data.Quality = int.Parse(node.Attributes.GetNamedItem("Quality").Value);
                data.Des = node.Attributes.GetNamedItem("Des").Value;
                

                // Add throws on a repeated No rather than letting a later row replace an earlier
                // one.
                m_Dictionary.Add(no, data);
            }
            this.Configed = true;
        }
    }
}
