/*
 * Parses the user guide XML once on first access into one dictionary per Scene element, in
 * document order. Each dictionary maps a state number to an UGStateOperationData entry. That entry
 * holds the Operation elements found under StateStart and under StateEnd as two ordered lists of
 * note, integer type and parameter text. GetItemData looks up a state by scene position and
 * number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// 新手引导配置
public class UserGuideXmlVO : BaseXmlVO
{
    private string mData;
    private Dictionary<int, UGStateOperationData>[] m_Dictionary;

    public string XmlName = "UserGuide";

    public string Data
    {
        set { mData = value; }
    }

    public Dictionary<int, UGStateOperationData>[] UGStateOperationDict
    {
        get
        {
            if (!Configed)
                Config();
            return m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!Configed)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList xmlNodes = xmlDoc.SelectNodes(XmlName + "/Scene");
            // The array index is the Scene's position in document order, which is the index that
            // GetItemData expects.
            m_Dictionary = new Dictionary<int, UGStateOperationData>[xmlNodes.Count];

            // UserGuide/Scene/StateOperation
            for (int index = 0; index < xmlNodes.Count; ++index)
            {
                m_Dictionary[index] = new Dictionary<int, UGStateOperationData>();

                XmlNodeList xNodes = xmlNodes[index].SelectNodes("StateOperation");
                foreach (XmlNode xNode in xNodes)
                {
                    string key = xNode.Attributes.GetNamedItem("No").Value;
                    // An empty No becomes 0, so several states without a number all share key 0.
                    int stateNo = string.IsNullOrEmpty(key) ? 0 : int.Parse(key);
                    UGStateOperationData opData = new UGStateOperationData();
                    opData.no = stateNo;
                    // 状态开始操作序列
                    {
                        //UserGuide/Scene/StateOperation/StateStart/Operation
                        XmlNodeList stateStartOpNodes = xNode.SelectNodes("StateStart/Operation");
                        foreach (XmlNode xnop in stateStartOpNodes)
                        {
                            // Note, Type and Parameters must all be present; a missing attribute
                            // throws when .Value is read.
                            string noteS = xnop.Attributes.GetNamedItem("Note").Value;
                            string typeS = xnop.Attributes.GetNamedItem("Type").Value;
                            string paramsS = xnop.Attributes.GetNamedItem("Parameters").Value;

                            UGOperationData startOpData = new UGOperationData();
                            startOpData.note = noteS;
                            // Unlike No, an empty Type is not turned into 0 and throws.
                            startOpData.type = int.Parse(typeS);
                            startOpData.parameters = paramsS;
                            // Operations are added in document order; a state with no StateStart
                            // operations leaves mStartOps null.
                            opData.AddStartOperation(startOpData);
                        }
                    }

                    // 状态结束操作序列
                    {
                        //UserGuide/Scene/StateOperation/StateEnd/Operation
                        XmlNodeList stateEndOpNodes = xNode.SelectNodes("StateEnd/Operation");
                        foreach (XmlNode xnop in stateEndOpNodes)
                        {
                            string noteS = xnop.Attributes.GetNamedItem("Note").Value;
                            string typeS = xnop.Attributes.GetNamedItem("Type").Value;
                            string paramsS = xnop.Attributes.GetNamedItem("Parameters").Value;

                            UGOperationData endOpData = new UGOperationData();
                            endOpData.note = noteS;
                            endOpData.type = int.Parse(typeS);
                            endOpData.parameters = paramsS;
                            opData.AddEndOperation(endOpData);
                        }
                    }

                    // With repeated state numbers in a scene, the first is kept and later ones are
                    // dropped without an error.
                    if (!m_Dictionary[index].ContainsKey(opData.no))
                    {
                        m_Dictionary[index].Add(opData.no, opData);
                    }
                }
            }

            Configed = true;
        }
    }

    public UGStateOperationData GetItemData(int index, int no)
    {
        if (!Configed)
        {
            Config();
        }
        // An index outside the scene count throws. An unknown state number returns null.
        if (m_Dictionary[index].ContainsKey(no))
        {
            return m_Dictionary[index][no];
        }
        return null;
    }
}

public class UGStateOperationData
{
    public int no;
    public List<UGOperationData> mStartOps;        // 状态开始序列
    public List<UGOperationData> mEndOps;        // 状态结束序列

    /// <summary>
    /// Ignores null. The list is created on the first add, so callers must handle a null mStartOps
    /// or mEndOps.
    /// </summary>
    public void AddStartOperation(UGOperationData data)
    {
        if (data == null)
            return;
        if (mStartOps == null)
        {
            mStartOps = new List<UGOperationData>();
        }
        mStartOps.Add(data);
    }
    public void AddEndOperation(UGOperationData data)
    {
        if (data == null)
            return;
        if (mEndOps == null)
        {
            mEndOps = new List<UGOperationData>();
        }
        mEndOps.Add(data);
    }
}

public class UGOperationData
{
    public string note;
    public int type;
    public string parameters;                    // json格式的操作参数
}
