/*
 * Parses boss skill scale values into a dictionary keyed by each Property's Path attribute.
 * Parsing happens lazily on the first GetBossSkillConfigData call, which returns null for an
 * unknown path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class BossSkillConfigXmlVO : BaseXmlVO
{
    public string XmlName = "BossSkillConfig";

    private string mData;
    public string Data
    {
        set
        {
            mData = value;
        }
    }

    Dictionary<string, BossSkillConfigData> mDic;
    public override void Config()
    {
        if (!Configed)
        {
            mDic = new Dictionary<string, BossSkillConfigData>();

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(mData);

            // The query uses a literal root name, so XmlName only decides which entry XMLManager
            // fetches from its data dictionary.
            XmlNodeList nodeList = xml.SelectNodes("BossSkillConfig/Property");
            foreach (XmlNode node in nodeList)
            {
                string Path = node.Attributes.GetNamedItem("Path").Value;
                // Both scales parse with the invariant culture, so they must use a period as the
                // decimal separator. A duplicate Path makes Add throw and leaves Configed false.
                float EnemyScale = float.Parse(node.Attributes.GetNamedItem("EnemyScale").Value, CultureInfo.InvariantCulture);
                float BossScale = float.Parse(node.Attributes.GetNamedItem("BossScale").Value, CultureInfo.InvariantCulture);
                BossSkillConfigData data = new BossSkillConfigData();
                data.EnemyScale = EnemyScale;
                data.BossScale = BossScale;
                mDic.Add(Path, data);
            }
            Configed = true;
        }
    }

    public BossSkillConfigData GetBossSkillConfigData(string path)
    {
        if (!Configed)
            Config();

        if (mDic.ContainsKey(path))
        {
            return mDic[path];
        }

        return null;
    }
}

public class BossSkillConfigData
{
    public float EnemyScale;
    public float BossScale;
}
