/*
 * Builds two lookup tables from one city-level XML string: skin names keyed by required level from
 * the SkinLevel section, and unlock settings keyed by city prefab name from the Normal section.
 * Config loads the string twice, once for each table. It sets Configed only after both loads
 * finish, so a failure in either leaves the object unconfigured and the next lookup starts again
 * from scratch. Both getters parse lazily on first use, so Data must be set before either is
 * called.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 每个城镇解锁的等级设置vo
/// </summary>
public class CityRequireLevelXmlVO: BaseXmlVO
{
    public string XmlName = "CityRequireLevel";
    private string mData;
    public Dictionary<string, CityLevelData> mDicText;
    private Dictionary<int, string> mCitySkinnText;
    public string Data
    {
        set
        {
            mData = value;
        }
    }

    public override void Config()
    {
        if (!Configed)
        {
            CofingCitySkinnData();
            ConfigCityLevelData();
            Configed = true;
        }
    }

    /// <summary>
    /// Reads every child of every SkinLevel element. Each child's RequireLevel becomes the key, so
    /// two children with the same level make Add throw.
    /// </summary>
    private void CofingCitySkinnData()
    {
        mCitySkinnText = new Dictionary<int, string>();

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(mData);
        XmlNodeList nodeList = doc.SelectNodes(XmlName + "/SkinLevel");

        foreach (XmlNode skinLevelNode in nodeList)
        {
            XmlNodeList itemNodeList = skinLevelNode.ChildNodes;
            foreach (XmlNode itemNode in itemNodeList)
            {
                string requireLevel = itemNode.Attributes.GetNamedItem("RequireLevel").Value; //解除等级
                string skinName = itemNode.Attributes.GetNamedItem("SkinName").Value; //皮肤名字
                int key = int.Parse(requireLevel);
                mCitySkinnText.Add(key, skinName);
            }
        }
    }
    /// <summary>
    /// Each child of a Normal element yields one CityLevelData keyed by its CityName attribute. A
    /// duplicate CityName makes Add throw.
    /// </summary>
    private void ConfigCityLevelData()
    {
        mDicText = new Dictionary<string, CityLevelData>();

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(mData);
        XmlNodeList nodeList = doc.SelectNodes(XmlName + "/Normal");

        foreach (XmlNode normalNode in nodeList)
        {
            XmlNodeList itemNodeList = normalNode.ChildNodes;
            foreach (XmlNode itemNode in itemNodeList)
            {
                string prefabName = itemNode.Attributes.GetNamedItem("CityName").Value; //城镇prefab名字
                string requireLevel = itemNode.Attributes.GetNamedItem("RequireLevel").Value; //解除等级
                string tips = itemNode.Attributes.GetNamedItem("Tips").Value; //解除提示文字
                string icon = itemNode.Attributes.GetNamedItem("Icon").Value; //显示icon图标
                string userGuideEndStep = itemNode.Attributes.GetNamedItem("UserGuideEndStep").Value; //以及开启 引导步骤结束后，执行的引导步骤号
                CityLevelData vo = new CityLevelData();
                // The Name attribute holds a localization key. The localized text is looked up
                // once here and stored, so cityName keeps whatever text was current at parse time.
                string languageNo = itemNode.Attributes["Name"].Value;
                string cityName = LocalizationManager.Instance.GetLocText(languageNo);  //城镇名字
                vo.cityName = cityName;
                vo.requireLevel = int.Parse(requireLevel);
                vo.tips = tips;
                vo.prefabName = prefabName;
                vo.icon = icon;
                vo.userGuideEndStep = userGuideEndStep;
                mDicText.Add(prefabName, vo);
            }
        }
    }

    //城镇配置解除等级
    public CityLevelData GetCityLevelData(string cityName)
    {
        if (!Configed)
        {
            this.Config();
        }
        // The argument is matched against the CityName (prefab name) key, not against the
        // localized cityName field. An unknown name returns null.
        if (mDicText.ContainsKey(cityName))
        {
            return mDicText[cityName];
        }
        return null;
    }
    //城市皮肤解除等级
    public Dictionary<int, string> GetCitySkinnData()
    {
        if (!Configed)
        {
            this.Config();
        }
        // Returns the stored dictionary itself, so any change a caller makes alters the table that
        // later calls see.
        return mCitySkinnText;
    }

}

public class CityLevelData
{
    public string cityName;
    public int requireLevel;
    public string tips;
    public string prefabName;
    public string icon;
    public string userGuideEndStep;
}

/// <summary>
/// 废弃 暂时不用了
/// </summary>
public class CitySkinlevelData
{
    public int requireLevel;
    public string skinName;
}
