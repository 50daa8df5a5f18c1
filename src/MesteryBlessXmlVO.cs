/*
 * Loads mystery-bless entries from the XML set through Data, whose root is MysteryBless, into a
 * dictionary keyed by No. The dictionary is exposed through MyDict, which parses on first access.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;

public class MesteryBlessXmlVO : BaseXmlVO
{
    public string XmlName = "MysteryBless";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    //KEY:No
    private Dictionary<string, MesteryBlessData> m_Dictionary;

    /// <summary>
    /// Returns the stored dictionary object itself rather than a copy.
    /// </summary>
    public Dictionary<string, MesteryBlessData> MyDict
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

    public override void Config()
    {
        if (this.Configed == false)
        {
            m_Dictionary = new Dictionary<string, MesteryBlessData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;
                
                MesteryBlessData data = new MesteryBlessData();
                data.No = no;
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                data.Reverse = int.Parse(node.Attributes.GetNamedItem("Reverse").Value);
                data.Icon = node.Attributes.GetNamedItem("Icon").Value;
                // The integer is cast straight to BlessEffectType. C# allows values with no named
                // member, so an unlisted number is kept as it is, without error.
                data.Type = (BlessEffectType)int.Parse(node.Attributes.GetNamedItem("Type").Value);
                // RandomMin and RandomMax are stored as read; nothing here checks that the minimum
                // is not above the maximum.
                data.RandomMin = int.Parse(node.Attributes.GetNamedItem("RandomMin").Value);
                data.RandomMax = int.Parse(node.Attributes.GetNamedItem("RandomMax").Value);
                data.ShowTime = int.Parse(node.Attributes.GetNamedItem("ShowTime").Value);
                data.Duration = float.Parse(node.Attributes.GetNamedItem("Duration").Value, CultureInfo.InvariantCulture);

                // Add throws on a repeated No, which stops the parse with Configed still false.
                m_Dictionary.Add(no, data);
            }
            this.Configed = true;
        }
    }
}
