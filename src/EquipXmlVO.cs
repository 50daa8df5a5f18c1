/*
 * Turns the equip XML text into a lookup table of EquipItemData keyed by each entry's No
 * attribute. The caller first hands over the raw XML through the write-only Data property, and
 * nothing is parsed at that point. The first call to EquipDict, GetEquipItemData or Config parses
 * every Property element, copies its attributes into a new EquipItemData and stores it. It then
 * sets the inherited Configed flag, so later calls reuse the same table.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class EquipXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "Equip";

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }



    // 配置XML
    private Dictionary<string, EquipItemData> m_Dictionary;

    /// <summary>
    /// Builds the table on first access and then returns the same dictionary instance, so a caller
    /// that changes it also changes what GetEquipItemData sees.
    /// </summary>
    public Dictionary<string, EquipItemData> EquipDict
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
            m_Dictionary = new Dictionary<string, EquipItemData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            // With XmlName "Equip" the path is "Equip/Property", so only Property elements
            // directly under an Equip root are read.
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                // Every attribute read here must be present; a missing one makes GetNamedItem
                // return null, and the .Value access throws, which aborts the whole parse.
                string _No = xmlNode.Attributes.GetNamedItem("No").Value;
                string _Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                string _IconNo = xmlNode.Attributes.GetNamedItem("IconNo").Value;
                string _Desc = xmlNode.Attributes.GetNamedItem("Desc").Value;
                // Numeric attributes must be whole numbers; "3.5" or an empty value makes
                // int.Parse throw.
                int _Sale = int.Parse(xmlNode.Attributes.GetNamedItem("Sale").Value);
                int _CanUse = int.Parse(xmlNode.Attributes.GetNamedItem("CanUse").Value);
                int _Quality = int.Parse(xmlNode.Attributes.GetNamedItem("Quality").Value);
                int _Level = int.Parse(xmlNode.Attributes.GetNamedItem("Level").Value);
                int _Attack = int.Parse(xmlNode.Attributes.GetNamedItem("Attack").Value);
                int _Guide = int.Parse(xmlNode.Attributes.GetNamedItem("Guide").Value);
                int _Health = int.Parse(xmlNode.Attributes.GetNamedItem("Health").Value);
                int _Patch = int.Parse(xmlNode.Attributes.GetNamedItem("Patch").Value);
                string _Drop = xmlNode.Attributes.GetNamedItem("Drop").Value;
                int _SoldierExp = int.Parse(xmlNode.Attributes.GetNamedItem("SoldierExp").Value);


                EquipItemData newEquipItemData = new EquipItemData();
                newEquipItemData.no = _No;
                newEquipItemData.name = _Name;
                newEquipItemData.icon = _IconNo;
                newEquipItemData.desc = _Desc;
                newEquipItemData.sale = _Sale;
                newEquipItemData.canUse = _CanUse;
                newEquipItemData.quality = _Quality;
                newEquipItemData.level = _Level;
                newEquipItemData.attack = _Attack;
                newEquipItemData.guide = _Guide;
                newEquipItemData.health = _Health;
                newEquipItemData.isPatch = _Patch;
                newEquipItemData.dropArea = _Drop;
                newEquipItemData.soldierExp = _SoldierExp;

                // A repeated No throws here and Configed stays false, so the next access starts
                // again with a fresh dictionary and fails the same way.
                m_Dictionary.Add(_No, newEquipItemData);
            }

            Configed = true;
        }
    }


    /// <summary>
    /// Returns null for an unknown number rather than throwing.
    /// </summary>
    public EquipItemData GetEquipItemData(string no)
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

public class EquipItemData
{
    public string no;
    public string name;
    public string icon;
    public string desc;
    public int sale;

    public int canUse;
    public int quality;
    public int level;

    public int attack;
    public int guide;
    public int health;

    public int isPatch;
    public string dropArea;
    public int soldierExp;
}
