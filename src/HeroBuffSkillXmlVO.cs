/*
 * Loads HeroBuffSkillData records from Property elements under a HeroBuffSkill root on first
 * lookup, keyed by No. Each record holds a number, name, description and icon text.
 */
using System.Collections.Generic;
using System.Xml;

public class HeroBuffSkillXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "HeroBuffSkill";

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    // 配置XML
    private Dictionary<string, HeroBuffSkillData> mDicHeroBuffSkill;

    public override void Config()
    {
        if (!Configed)
        {
            mDicHeroBuffSkill = new Dictionary<string, HeroBuffSkillData>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            // The root path is written out here rather than built from XmlName, so changing
            // XmlName does not change what is read.
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes("HeroBuffSkill/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                HeroBuffSkillData heroBuffSkill = new HeroBuffSkillData();
                heroBuffSkill.No = xmlNode.Attributes.GetNamedItem("No").Value;
                heroBuffSkill.Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                heroBuffSkill.Desc = xmlNode.Attributes.GetNamedItem("Desc").Value;
                heroBuffSkill.Icon = xmlNode.Attributes.GetNamedItem("Icon").Value;

                
                // A repeated No throws here and leaves Configed false.
                mDicHeroBuffSkill.Add(heroBuffSkill.No, heroBuffSkill);
            }

            Configed = true;
        }
    }

    /// <summary>
    /// Returns null for an unknown number.
    /// </summary>
    public HeroBuffSkillData GetHeroBuffSkill(string no)
    {
        if (!Configed)
        {
            Config();
        }

        if (mDicHeroBuffSkill.ContainsKey(no))
            return mDicHeroBuffSkill[no];
        return null;
    }

}
/// <summary>
/// All fields are copied verbatim from the attributes of the same names.
/// </summary>
public class HeroBuffSkillData
{
    public string No;
    public string Name;
    public string Desc;
    public string Icon;
}
