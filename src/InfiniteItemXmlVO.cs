/*
 * Loads infinite-mode item definitions from the XML set through Data into a dictionary keyed by
 * No. The dictionary is exposed through MyDict, which runs Config on first access.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Xml;

public class InfiniteItemXmlVO : BaseXmlVO
{
    public string XmlName = "InfiniteItem";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }


    //KEY:No
    private Dictionary<string, InfiniteItemData> m_Dictionary;

    /// <summary>
    /// Returns the stored dictionary itself, so changes made by callers persist for later readers.
    /// </summary>
    public Dictionary<string, InfiniteItemData> MyDict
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
            m_Dictionary = new Dictionary<string, InfiniteItemData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;

                InfiniteItemData data = new InfiniteItemData();
                data.No = no;
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                // Integer fields use int.Parse, and Duration uses float.Parse with the invariant
                // culture so that 2.5 is read the same in any locale. A malformed or missing
                // attribute throws and leaves Configed false.
                data.Reverse = int.Parse(node.Attributes.GetNamedItem("Reverse").Value);
                data.Detail = node.Attributes.GetNamedItem("Detail").Value;
                data.Icon = node.Attributes.GetNamedItem("Icon").Value;
                data.ShowTime = int.Parse(node.Attributes.GetNamedItem("ShowTime").Value);
                data.Duration = float.Parse(node.Attributes.GetNamedItem("Duration").Value, CultureInfo.InvariantCulture);

                // Add throws on a repeated No rather than overwriting the earlier entry.
                m_Dictionary.Add(no, data);
            }
            this.Configed = true;
        }
    }
}
