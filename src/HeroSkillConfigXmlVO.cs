/*
 * Parses hero skill effect XML into HeroSkillConfigData records keyed by No, holding fly times,
 * frame numbers, sound delays and X/Y offset pairs. GetHeroSkill calls Config on its first use, so
 * Data must already be set, and it returns null for an unknown number. Config selects the fixed
 * path HeroSkillConfig/Property instead of building the path from XmlName. Two attributes are
 * optional and have numeric defaults, and every other attribute is required.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// 英雄技能特效配置
/// </summary>
public class HeroSkillConfigXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "HeroSkillConfig";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    /// <summary>
    /// 技能
    /// </summary>
    private Dictionary<string, HeroSkillConfigData> mDicHeroSkill;

    /// <summary>
    /// 数据
    /// </summary>
    public string Data
    {
        // Only stores the text; it is parsed on the first GetHeroSkill call, and a value set after
        // a successful load is ignored.
        set
        {
            this.mData = value;
        }
    }

    /// <summary>
    /// 读取
    /// </summary>
    public override void Config()
    {
        if (!this.Configed)
        {
            // A new dictionary is created on each attempt, so a load that threw earlier leaves no
            // partial entries behind.
            this.mDicHeroSkill = new Dictionary<string, HeroSkillConfigData>();

            XmlDocument document = new XmlDocument();
            document.LoadXml(this.mData);

            // The root name is written out literally, so changing XmlName has no effect on what is
            // selected.
            XmlNodeList nodelist = document.SelectNodes("HeroSkillConfig/Property");
            foreach (XmlNode node in nodelist)
            {
                // A Property whose No is empty is skipped entirely, but a missing No attribute
                // throws because GetNamedItem returns null.
                if (node.Attributes.GetNamedItem("No").Value == string.Empty)
                {
                    continue;
                }

                HeroSkillConfigData data = new HeroSkillConfigData();
                data.No = node.Attributes.GetNamedItem("No").Value;
                // Convert.ToSingle parses with the invariant culture, so '.' is the decimal separator;
                // a number in another format throws FormatException.
                data.FlyTime = System.Convert.ToSingle(node.Attributes.GetNamedItem("FlyTime").Value, CultureInfo.InvariantCulture);
                // Path2Time defaults to 0.02 when the attribute is absent, and Sound3Delay below
                // defaults to 0 in the same way.
                data.Path2Time = node.Attributes.GetNamedItem("Path2Time") == null ? 0.02f : System.Convert.ToSingle(node.Attributes.GetNamedItem("Path2Time").Value, CultureInfo.InvariantCulture);
                // Convert.ToInt32(string) parses with the current culture, so a non-integer value
                // such as 1.5 throws FormatException and aborts the load.
                data.Path1Frame = System.Convert.ToInt32(node.Attributes.GetNamedItem("Path1Frame").Value);
                data.Path2Frame = System.Convert.ToInt32(node.Attributes.GetNamedItem("Path2Frame").Value);
                data.Path3Frame = System.Convert.ToInt32(node.Attributes.GetNamedItem("Path3Frame").Value);
                data.BuffFrame = System.Convert.ToInt32(node.Attributes.GetNamedItem("BuffFrame").Value);
                data.Sound1Delay = System.Convert.ToSingle(node.Attributes.GetNamedItem("Sound1Delay").Value, CultureInfo.InvariantCulture);
                data.Sound2Delay = System.Convert.ToSingle(node.Attributes.GetNamedItem("Sound2Delay").Value, CultureInfo.InvariantCulture);
                data.Sound3Delay = node.Attributes.GetNamedItem("Sound3Delay") == null ? 0 : System.Convert.ToSingle(node.Attributes.GetNamedItem("Sound3Delay").Value, CultureInfo.InvariantCulture);

                data.OffSet1X = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet1X").Value);
                data.OffSet1Y = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet1Y").Value);

                data.OffSet2X = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet2X").Value);
                data.OffSet2Y = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet2Y").Value);

                data.OffSet3X = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet3X").Value);
                data.OffSet3Y = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSet3Y").Value);

                data.OffSetBuffX = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSetBuffX").Value);
                data.OffSetBuffY = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSetBuffY").Value);
                
                // A repeated No throws ArgumentException, which aborts the load with Configed
                // still false.
                this.mDicHeroSkill.Add(data.No, data);

            }

            this.Configed = true;
        }
    }

    public HeroSkillConfigData GetHeroSkill(string no)
    {
        if (!Configed)
        {
            this.Config();
        }
        // Returns null for an unknown number instead of throwing, so callers must check the
        // result.
        if (mDicHeroSkill.ContainsKey(no))
        {
            return mDicHeroSkill[no];
        }
        return null;
    }

}

/// <summary>
/// Plain record filled by HeroSkillConfigXmlVO.Config; the frame numbers and offset pairs are whole
/// integers, and the times and delays are floats.
/// </summary>
public class HeroSkillConfigData
{

    public string No;                                       //编号

    public float FlyTime;                                 //飞行初时间

    /// <summary>
    /// Holds 0.02 when the XML leaves out Path2Time.
    /// </summary>
    public float Path2Time;

    public int Path1Frame;                                //第一种飞行路线

    public int Path2Frame;                                //飞行

    public int Path3Frame;                                //命中

    public int BuffFrame;                                 //飘Buff

    public float Sound1Delay;                             //音效

    public float Sound2Delay;                             //音效

    /// <summary>
    /// Holds 0 when the XML leaves out Sound3Delay.
    /// </summary>
    public float Sound3Delay;                             //音效

    public int OffSet1X;

    public int OffSet1Y;

    public int OffSet2X;

    public int OffSet2Y;

    public int OffSet3X;

    public int OffSet3Y;

    public int OffSetBuffX;

    public int OffSetBuffY;

   
}
