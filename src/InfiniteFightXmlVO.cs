/*
 * Parses infinite-mode wave XML into InfiniteWaveData records keyed by wave number, each holding
 * flow lists keyed by FlowList No, and answers lookups for one wave or for one flow list of a
 * wave. Config builds everything once, and both getters call it lazily. The two classes at the end
 * are the stored shapes, and GetInfiniteWaveInfo converts a flow list into FightPlayInfo objects
 * for callers.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Xml;

public class InfiniteFightXmlVO : BaseXmlVO
{
    public string XmlName = "InfiniteFight";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    private Dictionary<int, InfiniteWaveData> mDic;
    
    public override void Config()
    {
        if (this.Configed == false)
        {
            mDic = new Dictionary<int, InfiniteWaveData>();

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(mData);
            // Each Property element under the root is one wave. GetNamedItem returns null for a
            // missing attribute, so any absent attribute below throws NullReferenceException on
            // .Value.
            XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                int no = int.Parse(node.Attributes.GetNamedItem("No").Value);
                int type = int.Parse(node.Attributes.GetNamedItem("Type").Value);
                string jumpTime = node.Attributes.GetNamedItem("Time").Value;

                InfiniteWaveData data = new InfiniteWaveData();
                data.Wave = no;
                data.Type = type;
                data.JumpTime = jumpTime;

                Dictionary<int, List<InfiniteFlowData>> dicFlow =
                    new Dictionary<int, List<InfiniteFlowData>>();
                XmlNodeList listnode = node.SelectNodes("FlowList");
                foreach (XmlNode list in listnode)
                {
                    List<InfiniteFlowData> listFlow = new List<InfiniteFlowData>();
                    int listNo = int.Parse(list.Attributes.GetNamedItem("No").Value);

                    XmlNodeList flowList = list.SelectNodes("Flow");
                    foreach (XmlNode flow in flowList)
                    {
                        InfiniteFlowData flowData = new InfiniteFlowData();
                        // The attribute name Postion is read as spelled, so the XML must use that
                        // spelling.
                        string postion = flow.Attributes.GetNamedItem("Postion").Value;
                        string id = flow.Attributes.GetNamedItem("ID").Value;
                        float fillTime = float.Parse(flow.Attributes.GetNamedItem("FillTime").Value, CultureInfo.InvariantCulture);
                        string bossPoint = flow.Attributes.GetNamedItem("bosspoint").Value;

                        flowData.Position = postion;
                        flowData.ID = id;
                        flowData.FillTime = fillTime;
                        flowData.Bosspoint = bossPoint;

                        listFlow.Add(flowData);
                    }
                    // Add throws ArgumentException when two FlowList elements of one wave share a
                    // No, and the same holds for duplicate wave numbers below.
                    dicFlow.Add(listNo, listFlow);
                }
                data.DicFlow = dicFlow;
                mDic.Add(no, data);
            }
            this.Configed = true;
        }
    }

    /// <summary>
    /// Builds a new list of new FightPlayInfo objects on every call, copying four fields from the
    /// stored flow list in document order. For example, wave 3 with index 2 reads
    /// mDic[3].DicFlow[2]; an unknown wave or index throws KeyNotFoundException instead of
    /// returning null.
    /// </summary>
    public List<FightPlayInfo> GetInfiniteWaveInfo(int wave, int index)
    {
        if (this.Configed == false)
        {
            this.Config();
        }

        List<FightPlayInfo> list = new List<FightPlayInfo>();
        InfiniteWaveData data = mDic[wave];
        List<InfiniteFlowData> fList = data.DicFlow[index];
        for (int i = 0; i < fList.Count; i++)
        {
            FightPlayInfo info = new FightPlayInfo();
            info.EnemyPostion = fList[i].Position;
            info.ID = fList[i].ID;
            info.FillTime = fList[i].FillTime;
            info.Bosspoint = fList[i].Bosspoint;
            list.Add(info);
        }
        return list;
    }

    public InfiniteWaveData GetWaveData(int wave)
    {
        if (this.Configed == false)
        {
            this.Config();
        }
        // Throws KeyNotFoundException for an unknown wave and returns the stored object itself.
        InfiniteWaveData data = mDic[wave];
        return data;
    }

}

public class InfiniteWaveData
{
    public int Wave;
    public int Type;
    public Dictionary<int, List<InfiniteFlowData>> DicFlow;
    public string JumpTime = string.Empty;
}

public class InfiniteFlowData
{
    public float FillTime;
    public string Position = string.Empty;
    public string ID = string.Empty;
    public string Bosspoint = string.Empty;
}
