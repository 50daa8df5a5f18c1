/*
 * Loads FragmentData records from Property elements under a Fragment root, keyed by No. The table
 * is built the first time it or a record is requested. Each record keeps HeroNo as plain text.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class FragmentData
{
    public string No;// 碎片ID
    public string HeroNo;// 英雄ID
    public string Name;// 名字
    public string Icon;// ICON
    public string Des;// 描述
    public int Sale;// 出售
}

public class FragmentXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "Fragment";

    // XML文件内容
    private string mData;

    /// <summary>
    /// Data must be set before the first lookup, since Config parses whatever text it holds at that
    /// moment.
    /// </summary>
    public string Data
    {
        set { mData = value; }
    }



    // 配置XML
    private Dictionary<string, FragmentData> m_Dictionary;

    /// <summary>
    /// Returns the live dictionary after building it once, so changes made through it affect
    /// GetFragmentData.
    /// </summary>
    public Dictionary<string, FragmentData> FragmentDict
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
            m_Dictionary = new Dictionary<string, FragmentData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                string _No = xmlNode.Attributes.GetNamedItem("No").Value;// 碎片ID
                string _HeroNo = xmlNode.Attributes.GetNamedItem("HeroNo").Value;// 英雄ID
                string _Name = xmlNode.Attributes.GetNamedItem("Name").Value;// 名字
                string _Icon = xmlNode.Attributes.GetNamedItem("Icon").Value;// ICON
                string _Des = xmlNode.Attributes.GetNamedItem("Des").Value;// 描述
                // Sale must be an integer; a missing or non-numeric value throws and stops the
                // parse with Configed still false.
                int _Sale = int.Parse(xmlNode.Attributes.GetNamedItem("Sale").Value);// 出售


                FragmentData newEquipItemData = new FragmentData();
                newEquipItemData.No = _No;
                newEquipItemData.HeroNo = _HeroNo;
                newEquipItemData.Name = _Name;
                newEquipItemData.Icon = _Icon;
                newEquipItemData.Des = _Des;
                newEquipItemData.Sale = _Sale;

                // A repeated No throws on Add.
                m_Dictionary.Add(_No, newEquipItemData);
            }

            Configed = true;
        }
    }


    /// <summary>
    /// Returns null for an unknown fragment number.
    /// </summary>
    public FragmentData GetFragmentData(string no)
    {
        if (!Configed)
        {
            Config();
        }

        if (m_Dictionary.ContainsKey(no))
            return m_Dictionary[no];
        return null;
    }
}
