/*
 * Reads mix formulas from the XML set through Data into a dictionary keyed by No. Each formula
 * holds one item per child node of its Property element, and MixFormulaDict parses on first
 * access.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class MixFormulaXmlVO : BaseXmlVO
{
    public string XmlName = "MixFormula";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    //KEY:No
    private Dictionary<string, MixFormulaData> m_Dictionary;

    public Dictionary<string, MixFormulaData> MixFormulaDict
    {
        get
        {
            if (Configed == false)
            {
                Config();
            }
            return m_Dictionary;
        }
    }

    public override void Config()
    {
        if (Configed == false)
        {
            m_Dictionary = new Dictionary<string, MixFormulaData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;

                MixFormulaData data = new MixFormulaData();
                data.No = no;
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                data.ItemList = new List<MixFormulaItemData>();

                // Every child node becomes an item in document order, so the item list mirrors the
                // order of the children in the file.
                XmlNodeList list = node.ChildNodes;
                foreach (XmlNode child in list)
                {
                    MixFormulaItemData item = new MixFormulaItemData();
                    // Type and Value are required; a missing one throws NullReferenceException on
                    // .Value.
                    item.Type = int.Parse(child.Attributes.GetNamedItem("Type").Value);
                    item.Value = child.Attributes.GetNamedItem("Value").Value;
                    // LimitLevel is optional. When the attribute is missing the item gets 0;
                    // otherwise it gets the parsed value, so LimitLevel=15 gives 15.
                    XmlNode limitNode = child.Attributes.GetNamedItem("LimitLevel");
                    string limitLv = limitNode == null ? null : limitNode.Value;
                    item.LimitLevel = limitLv == null ? 0 : int.Parse(limitLv);
                    data.ItemList.Add(item);
                }

                // A repeated formula No throws ArgumentException.
                m_Dictionary.Add(no, data);
            }
            this.Configed = true;
        }
    }

}
