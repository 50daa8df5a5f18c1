/*
 * Parses arena-fight XML text into a three-level lookup: Property No, then FlowList No, then Wave
 * No. Each leaf is an ordered list of Flow entries. On request, GetArenaWaveInfo turns one
 * FlowList into per-wave lists of FightPlayInfo. Data must be assigned before the first parse, and
 * Config runs only once, guarded by the inherited Configed flag. GetArenaWaveInfo calls Config
 * itself when Configed is false, so parsing is lazy. The small classes at the bottom only hold the
 * parsed values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class ArenaFightXmlVO : BaseXmlVO
{
    public string XmlName = "ArenaFight";

    private string mData;
    public string Data
    {
        set
        {
            mData = value;
        }
    }
    /// <summary>
    /// Keyed by the integer No of each Property element and filled only by Config.
    /// </summary>
    Dictionary<int, ArenaFightData> mDic;

    public override void Config()
    {
        if (!Configed)
        {
            // Rebuilt from scratch on each real parse, so if an earlier attempt threw part way and
            // left Configed false, its partial entries are discarded.
            mDic = new Dictionary<int, ArenaFightData>();

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(mData);

            XmlNodeList nodeList = xml.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in nodeList)
            {
                int No = int.Parse(node.Attributes.GetNamedItem("No").Value);

                ArenaFightData data = new ArenaFightData();
                Dictionary<int, ArenaFlowListData> ArenaFlowListDataDic = new Dictionary<int, ArenaFlowListData>();
                data.ArenaFlowListDataDic = ArenaFlowListDataDic;
                // Dictionary.Add throws on a repeated Property No, which aborts the parse with
                // Configed still false.
                mDic.Add(No, data);

                XmlNodeList childNodeList = node.SelectNodes("FlowList");
                foreach (XmlNode childNode in childNodeList)
                {
                    int ListNo = int.Parse(childNode.Attributes.GetNamedItem("No").Value);
                    ArenaFlowListData aFlowListData = new ArenaFlowListData();
                    aFlowListData.mListNo = ListNo;
                    Dictionary<int, List<ArenaFlowData>> mDictionaryT = new Dictionary<int, List<ArenaFlowData>>();
                    aFlowListData.mArenaFlowDataDic = mDictionaryT;
                    ArenaFlowListDataDic.Add(ListNo, aFlowListData);
                    XmlNodeList childNode1 = childNode.SelectNodes("Wave");
                    foreach (XmlNode cNodeList in childNode1)
                    {
                        int WaveNo = int.Parse(cNodeList.Attributes.GetNamedItem("No").Value);
                        XmlNodeList listNode = cNodeList.SelectNodes("Flow");

                        List<ArenaFlowData> mListData = new List<ArenaFlowData>();

                        foreach (XmlNode lNode in listNode)
                        {
                            ArenaFlowData flowData = new ArenaFlowData();

                            // Attribute names are matched exactly as written, including "Postion".
                            // GetNamedItem gives null for an absent attribute, so reading .Value
                            // then throws a NullReferenceException.
                            string Position = lNode.Attributes.GetNamedItem("Postion").Value;
                            string ID = lNode.Attributes.GetNamedItem("ID").Value;
                            // FillTime is parsed with the invariant culture, so the decimal
                            // separator in FillTime must be a period.
                            float FillTime = float.Parse(lNode.Attributes.GetNamedItem("FillTime").Value, CultureInfo.InvariantCulture);
                            string point = lNode.Attributes.GetNamedItem("bosspoint").Value;

                            flowData.Position = Position;
                            flowData.ID = ID;
                            flowData.FillTime = FillTime;
                            flowData.Bosspoint = point;
                            mListData.Add(flowData);
                        }
                        // Flows keep their document order within a wave, and a repeated Wave No
                        // under the same FlowList makes Add throw.
                        mDictionaryT.Add(WaveNo, mListData);
                    }
                }
            }
            Configed = true;
        }
    }

    public Dictionary<int, List<FightPlayInfo>> GetArenaWaveInfo(int level, int index)
    {
        if (!Configed)
        {
            Config();
        }
        // An unknown level or index is not checked here, so the indexer throws
        // KeyNotFoundException instead of returning null as the lookups in the reward and
        // boss-skill classes do.
        ArenaFightData data = mDic[level];
        ArenaFlowListData aflist = data.ArenaFlowListDataDic[index];
        Dictionary<int, List<ArenaFlowData>> mArenaFlowDataDic = aflist.mArenaFlowDataDic;
        Dictionary<int, List<FightPlayInfo>> playDic = new Dictionary<int, List<FightPlayInfo>>();
        // Waves are visited in dictionary enumeration order, not sorted by wave number. Each call
        // builds fresh FightPlayInfo values copied field by field. For example, a FlowList holding
        // Wave 1 with two Flows yields playDic[1] with two entries in their XML order.
        foreach (int key in mArenaFlowDataDic.Keys)
        {
            List<ArenaFlowData> list = mArenaFlowDataDic[key];
            List<FightPlayInfo> fightPlayList = new List<FightPlayInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                FightPlayInfo info = new FightPlayInfo();
                info.EnemyPostion = list[i].Position;
                info.ID = list[i].ID;
                info.FillTime = list[i].FillTime;
                info.Bosspoint = list[i].Bosspoint;
                fightPlayList.Add(info);
            }
            playDic.Add(key,fightPlayList);
        }
        return playDic;
    }
}


public class ArenaFightData
{
    public Dictionary<int, ArenaFlowListData> ArenaFlowListDataDic;
}

public class ArenaFlowListData
{
    public int mListNo;
    public Dictionary<int, List<ArenaFlowData>> mArenaFlowDataDic;
}

public class ArenaFlowData
{
    public float FillTime = 0f;
    public string Position = string.Empty;
    public string ID = string.Empty;
    public string Bosspoint = string.Empty;
}
