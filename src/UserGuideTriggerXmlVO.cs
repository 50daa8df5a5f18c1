/*
 * Parses the guide trigger XML once on first access into one dictionary per Scene element, in
 * document order. Each dictionary maps a checkpoint number to its description and its EnterState
 * list. Each EnterState holds a state number and its CheckItem type and value pairs. GetItemData
 * looks up a checkpoint by scene position and number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// 新手引导步骤触发配置
public class UserGuideTriggerXmlVO : BaseXmlVO
{
    private string mData;
    /// <summary>
    /// Indexed by the Scene element's position in the document, not by any attribute.
    /// </summary>
    private Dictionary<int, UGCheckPointsData>[] m_Dictionary;

    public string XmlName = "UserGuideTrigger";

    public string Data
    {
        set { mData = value; }
    }

    public Dictionary<int, UGCheckPointsData>[] UGStateTriggerDict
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
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList xmlNodes = xmlDoc.SelectNodes(XmlName + "/Scene");
            m_Dictionary = new Dictionary<int, UGCheckPointsData>[xmlNodes.Count];

			for(int index = 0; index < xmlNodes.Count; ++index)
			{
	            m_Dictionary[index] = new Dictionary<int, UGCheckPointsData>();

	            XmlNodeList cpNodes = xmlNodes[index].SelectNodes("CheckPoints");
	            foreach(XmlNode cpNode in cpNodes)
	            {
	                string noS = cpNode.Attributes.GetNamedItem("No").Value;
	                // An empty No becomes 0. A missing attribute, or text that is not an integer,
	                // throws.
	                int cpNo = string.IsNullOrEmpty(noS) ? 0 : int.Parse(noS);

	                string descS = cpNode.Attributes.GetNamedItem("Desc").Value;

	                UGCheckPointsData cpData = new UGCheckPointsData();
	                cpData.no = cpNo;
	                cpData.desc = descS;
	                cpData.stateList = new List<UGEnterStateData>();

	                XmlNodeList stateNodes = cpNode.SelectNodes("EnterState");
	                foreach(XmlNode stateNode in stateNodes)
	                {
	                    string stateS = stateNode.Attributes.GetNamedItem("State").Value;
	                    // The same rule applies to State, CheckType and CheckValue: an empty value
	                    // gives 0.
	                    int state = string.IsNullOrEmpty(stateS) ? 0 : int.Parse(stateS);

	                    UGEnterStateData stateData = new UGEnterStateData();
	                    stateData.state = state;
	                    stateData.checkList = new List<UGCheckItemData>();

	                    XmlNodeList itemNodes = stateNode.SelectNodes("CheckItem");
	                    foreach(XmlNode itemNode in itemNodes)
	                    {
	                        string ctS = itemNode.Attributes.GetNamedItem("CheckType").Value;
	                        int checkType = string.IsNullOrEmpty(ctS) ? 0 : int.Parse(ctS);

	                        string cvS = itemNode.Attributes.GetNamedItem("CheckValue").Value;
	                        int checkValue = string.IsNullOrEmpty(cvS) ? 0 : int.Parse(cvS);

	                        UGCheckItemData itemData = new UGCheckItemData();
	                        itemData.checkType = checkType;
	                        itemData.checkValue = checkValue;

	                        stateData.checkList.Add(itemData);
	                    }

	                    cpData.stateList.Add(stateData);
	                }

	                // With repeated checkpoint numbers in a scene, the first is kept and later
	                // ones are dropped without an error.
	                if (!m_Dictionary[index].ContainsKey(cpData.no))
	                {
	                    m_Dictionary[index].Add(cpData.no, cpData);
	                }
	            }
			}

            Configed = true;
        }
    }

    public UGCheckPointsData GetItemData(int index, int no)
    {
        if (!Configed)
        {
            Config();
        }
        // An index outside the scene count throws. An unknown checkpoint number returns null.
        if (m_Dictionary[index].ContainsKey(no))
        {
            return m_Dictionary[index][no];
        }
        return null;
    }
}

public class UGCheckPointsData
{
    public int no;
    public string desc;
    public List<UGEnterStateData> stateList;
}

public class UGEnterStateData
{
    public int state;
    public List<UGCheckItemData> checkList;
}

public class UGCheckItemData
{
    public int checkType;
    public int checkValue;
}
