/*
 * Parses hero resource XML into HeroResData records keyed by No, holding the image and sound
 * resource names given by each Property's attributes. HeroResDict and GetHeroItemData call Config
 * the first time they are used, so Data must be set before either one. Eleven string attributes
 * are required, while HIB and HIBSound are optional and have fallbacks. A duplicate number is
 * logged instead of stopping the load.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

/// <summary>
/// 英雄图片配置
/// </summary>
public class HeroResConfigXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "HeroResConfig";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    ///<summary>
    /// 数据
    /// </summary>
    public string Data
    {
        // Only stores the text; parsing happens in Config, and a value set after a successful load
        // is never parsed.
        set
        {
            this.mData = value;
        }
    }

    private Dictionary<string, HeroResData> m_Dictionary;

    public Dictionary<string, HeroResData> HeroResDict
    {
        get
        {
            if (!this.Configed)
            {
                this.Config();
            }

            return this.m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!this.Configed)
        {
            this.m_Dictionary = new Dictionary<string, HeroResData>();

            XmlDocument document = new XmlDocument();
            // Missing or invalid XML throws here and leaves Configed false.
            document.LoadXml(this.mData);

            XmlNodeList nodelist = document.SelectNodes(this.XmlName + "/Property");
            // If any Property lacks a required attribute, GetNamedItem returns null and the .Value
            // read throws, which aborts the whole load.
            foreach (XmlNode node in nodelist)
            {
                string no = node.Attributes.GetNamedItem("No").Value;
                string name = node.Attributes.GetNamedItem("Name").Value;
                string idleIp = node.Attributes.GetNamedItem("IP").Value;
                string idleIpsn = node.Attributes.GetNamedItem("IPSN").Value;
                string attackIp = node.Attributes.GetNamedItem("FIP").Value;
                string attackIpsn = node.Attributes.GetNamedItem("FIPSN").Value;
                string rIp = node.Attributes.GetNamedItem("RIP").Value;
                string rIpsn = node.Attributes.GetNamedItem("RIPSN").Value;
                string bigIp = node.Attributes.GetNamedItem("HFIP").Value;
                string bigIpsn = node.Attributes.GetNamedItem("HFIPSN").Value;

                string bigSkillSound = node.Attributes.GetNamedItem("BigSkillSound").Value;

                // A fixed default name is used when HIB is absent, and HIBSound falls back to
                // empty when it is absent.
                string headIconBg = node.Attributes.GetNamedItem("HIB") == null ? "wangpailieren" : node.Attributes.GetNamedItem("HIB").Value;
                string headIconBgSound = node.Attributes.GetNamedItem("HIBSound") == null ? string.Empty : node.Attributes.GetNamedItem("HIBSound").Value;

                HeroResData data = new HeroResData();
                data.No = no;
                data.Name = name;
                data.IP = idleIp;
                data.IPSN = idleIpsn;
                data.FIP = attackIp;
                data.FIPSN = attackIpsn;
                data.RIP = rIp;
                data.RIPSN = rIpsn;
                data.HFIP = bigIp;
                data.HFIPSN = bigIpsn;

                data.BigSkillSound = bigSkillSound;
                data.HIB = headIconBg;
                data.HIBSound = headIconBgSound;
                // A repeated No is logged by its value and skipped, so the first Property with
                // that No is the one kept.
                if (this.m_Dictionary.ContainsKey(no))
                {
                    Debug.LogError(no);
                }
                else
                {
                    this.m_Dictionary.Add(no, data);
                }
                
            }

            // Set only after every Property has been parsed, so a failed load is tried again on
            // the next access.
            this.Configed = true;
        }
    }

    public HeroResData GetHeroItemData(string no)
    {
        if (!this.Configed)
        {
            this.Config();
        }

        // An unknown number is logged and returns null, so callers must check the result.
        if (!this.m_Dictionary.ContainsKey(no))
        {
            Debug.LogError("not has this key:" + no);
            return null;
        }

        return this.m_Dictionary[no];
    }
}

/// <summary>
/// Plain record filled by HeroResConfigXmlVO.Config; each field takes the XML attribute of the same
/// name.
/// </summary>
public class HeroResData
{
    public string No;
    public string Name;
    public string IP;
    public string IPSN;
    public string FIP;
    public string FIPSN;
    public string RIP;
    public string RIPSN;
    public string HFIP;
    public string HFIPSN;
    public string BigSkillSound;
    public string HIB;
    public string HIBSound;
}
