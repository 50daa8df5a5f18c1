/*
 * Parses the Troops XML text, given through Data, once on first access. Each Property element
 * becomes a TroopsItemData entry of string fields. Every entry is stored in a dictionary keyed by
 * its No attribute and also in a list in document order. Both properties return these same
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TroopsXmlVO : BaseXmlVO
{
    private string mData;
    private Dictionary<string, TroopsItemData> m_Dictionary;
    private List<TroopsItemData> TroopList;
    public string XmlName = "Troops";

    public string Data
    {
        set { mData = value; }
    }

    public List<TroopsItemData> TROOPS
    {
        get
        {
            if (!Configed)
            {
                Config();
            }
            return TroopList;
        }
    }

    public Dictionary<string, TroopsItemData> TroopsDict
    {
        get
        {
            if (!Configed)
            {
                Config();
            }
            return m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!Configed)
        {
            TroopList = new List<TroopsItemData>();
            m_Dictionary = new Dictionary<string, TroopsItemData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            // Every attribute read below must be present; a missing one throws when .Value is
            // read.
            XmlNodeList xmlNodes = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in xmlNodes)
            {
                string key = xmlNode.Attributes.GetNamedItem("No").Value;
                TroopsItemData info = new TroopsItemData();
                info.No = key;
                info.Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                info.SkillNo = xmlNode.Attributes.GetNamedItem("SkillNo").Value;
                info.SpecialNo = xmlNode.Attributes.GetNamedItem("SpecialNo").Value;
                info.ConfigNo=xmlNode.Attributes.GetNamedItem("ConfigNo").Value;
                info.IconNo=xmlNode.Attributes.GetNamedItem("IconNo").Value;
                info.Desc=xmlNode.Attributes.GetNamedItem("Desc").Value;
                // A repeated No throws ArgumentException here before Configed is set, so the next
                // access tries the whole parse again.
                m_Dictionary.Add(key, info);
                TroopList.Add(info);
            }

            Configed = true;
        }
    }
}

public class TroopsItemData
{
    public string No;
    public string Name;
    public string ConfigNo;
    public string SkillNo;
    public string SpecialNo;
    public string IconNo;
    public string Desc;
}
