/*
 * Parses the UpdateRequirements XML text, given through Data, once on first access. Each Property
 * element becomes an entry holding a string No, a name and an integer FundCost, and the entries
 * are stored in a dictionary keyed by No.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class UpdateRequirementsXmlVO : BaseXmlVO
{
    private string mData;
    private Dictionary<string, UpdateRequirementsItemData> m_Dictionary;
    public string XmlName = "UpdateRequirements";

    public string Data
    {
        set { mData = value; }
    }

    public Dictionary<string, UpdateRequirementsItemData> UpdateRequirementDict
    {
        get
        {
            if (!Configed)
                Config();
            return m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!Configed)
        {
            m_Dictionary = new Dictionary<string, UpdateRequirementsItemData>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList xmlNodes = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in xmlNodes)
            {
                string key = xmlNode.Attributes.GetNamedItem("No").Value;
                UpdateRequirementsItemData info = new UpdateRequirementsItemData();
                info.No = key;
                info.Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                // FundCost must be an integer; an empty or non-numeric value throws.
                info.FundCost = int.Parse(xmlNode.Attributes.GetNamedItem("FundCost").Value);
                // A repeated No throws, and because Configed is still false the next access parses
                // again.
                m_Dictionary.Add(key, info);
            }

            Configed = true;
        }
    }
}

public class UpdateRequirementsItemData
{
    public string No;
    public string Name;
    public int FundCost;
}
