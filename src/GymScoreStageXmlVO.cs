/*
 * Loads score stages from Property elements under a GymScoreStage root on first lookup. Each stage
 * has a number, a name and integer score bounds, and stages are keyed by their integer No.
 */
using System.Collections.Generic;
using System.Xml;

public class GymScoreStageXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "GymScoreStage";

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    // 配置XML
    private Dictionary<int, GymScoreStageInfoVo> mDicText = new Dictionary<int, GymScoreStageInfoVo>();
    public override void Config()
    {
        if (!Configed)
        {
            mDicText = new Dictionary<int, GymScoreStageInfoVo>();


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                GymScoreStageInfoVo _gymScoreStageInfoVo = new GymScoreStageInfoVo();
                // No is parsed to an int, so "07" and "7" give the same key, and the second Add
                // throws.
                int no = int.Parse(xmlNode.Attributes.GetNamedItem("No").Value);
                string name = xmlNode.Attributes.GetNamedItem("Name").Value;
                int minScore = int.Parse(xmlNode.Attributes.GetNamedItem("MinScore").Value);
                // Both bounds are stored exactly as read.
                int maxScore = int.Parse(xmlNode.Attributes.GetNamedItem("MaxScore").Value);

                _gymScoreStageInfoVo.no = no;
                _gymScoreStageInfoVo.name = name;
                _gymScoreStageInfoVo.minScore = minScore;
                _gymScoreStageInfoVo.maxScore = maxScore;
                mDicText.Add(no, _gymScoreStageInfoVo);
            }

            Configed = true;
        }
    }
    /// <summary>
    /// Empties the table but leaves Configed set, so later lookups return null instead of parsing
    /// again.
    /// </summary>
    public void Clear()
    {
        mDicText.Clear();
    }
    /// <summary>
    /// Returns null for a stage number that is not in the table.
    /// </summary>
    public GymScoreStageInfoVo GetScoreStageInfo(int no)
    {
        if (!Configed)
        {
            Config();
        }

        if (mDicText.ContainsKey(no))
        {
            return mDicText[no];
        }
        else return null;
    }
}

public class GymScoreStageInfoVo
{
    public int no;
    public string name;
    public int minScore;
    public int maxScore;
}
