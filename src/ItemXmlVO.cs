/*
 * Reads item definitions from the XML set through Data into a dictionary keyed by No. GetItem
 * looks one up, parsing lazily on first use.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Xml;


public class ItemXmlVO : BaseXmlVO
{
    public string XmlName = "Item";

    private string mData;
    //数值描述性数据
    private Dictionary<string, ItemData> mDicText;

    public string Data
    {
        set { mData = value; }
    }

    public override void Config()
    {
        if (this.Configed == false)
        {
            //创建字典
            mDicText = new Dictionary<string, ItemData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes("Item/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;
                string name = node.Attributes.GetNamedItem("Name").Value;
                string icon = node.Attributes.GetNamedItem("Icon").Value;
                
                ItemData data = new ItemData();
                data.no = no;
                data.name = name;
                data.icon = icon;
                // A repeated No throws ArgumentException here.
                mDicText.Add(no, data);
            }
            this.Configed = true;
        }
    }

    public ItemData GetItem(string no)
    {
        if(this.Configed == false)
        {
            this.Config();
        }

        // An unknown number returns null rather than throwing.
        if(mDicText.ContainsKey(no) == true)
        {
            return mDicText[no];
        }

        return null;
    }
}
