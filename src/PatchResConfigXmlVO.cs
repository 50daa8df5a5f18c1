/*
 * Loads hero patch resources from the XML whose root is HeroPatch, set through Data, into a
 * dictionary keyed by No. PatchResDict and GetHeroPatchData both parse on first use, and the
 * lookup method reports unknown keys instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class PatchResConfigXmlVO : BaseXmlVO
{
    public string XmlName = "HeroPatch";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    //KEY:No
    private Dictionary<string, PatchResData> m_Dictionary;

    public Dictionary<string, PatchResData> PatchResDict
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
            m_Dictionary = new Dictionary<string, PatchResData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                // Every attribute read below is required: a missing one throws on .Value, and a
                // non-integer Sale throws FormatException.
                string no = node.Attributes.GetNamedItem("No").Value;

                string heroNo = node.Attributes.GetNamedItem("HeroNo").Value;

                string name = node.Attributes.GetNamedItem("Name").Value;

                string icon = node.Attributes.GetNamedItem("Icon").Value;

                string des = node.Attributes.GetNamedItem("Des").Value;
                
                int sale = int.Parse(node.Attributes.GetNamedItem("Sale").Value);

                // Drop is kept as a raw string; nothing here splits or validates it.
                string drop = node.Attributes.GetNamedItem("Drop").Value;
                

                PatchResData data = new PatchResData();
                data.No = no;
                data.Name = name;
                data.HeroNo = heroNo;
                data.Icon = icon;
                data.Des = des;
                data.Drop = drop;
                data.Sale = sale;
                // A repeated No throws ArgumentException and stops the parse before Configed is
                // set.
                m_Dictionary.Add(no, data);
            }

            this.Configed = true;
        }
    }

    public PatchResData GetHeroPatchData(string no)
    {
        if (this.Configed == false)
        {
            this.Config();
        }

        // An unknown key is logged with Debug.LogError and null is returned, so callers must check
        // the result.
        if (m_Dictionary.ContainsKey(no) == false)
        {
            Debug.LogError("not has this key:" + no);
			return null;
        }

        return m_Dictionary[no];
    }
}
