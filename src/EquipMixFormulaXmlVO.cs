/*
 * Parses equipment mix formulas from XML into EquipMixFormulaData records keyed by Property No.
 * Formulas are exposed through the EquipDict property or a single lookup, and both parse on first
 * access. Each formula's children are read by Type: type 1 adds one ingredient, type 2 sets the
 * cost, and any other type is logged as an error and skipped.
 */
using System.Xml;
using System.Collections.Generic;
public class EquipMixFormulaXmlVO : BaseXmlVO 
{
    /// <summary>
    /// The name of the xml.
    /// </summary>
    public string XmlName = "EquipMixFormula";
    
    /// <summary>
    /// The data of the xml.
    /// </summary>
    private string mData;
	
    private Dictionary<string, EquipMixFormulaData> m_Dictionary;

    public string Data
    {
        set
        {
            mData = value;
        }
    }
    
    /// <summary>
    /// Returns the stored dictionary itself, so edits made by a caller change what later lookups
    /// see.
    /// </summary>
    public Dictionary<string, EquipMixFormulaData> EquipDict
    {
        get{ 
        if (!Configed)
        {
            this.Config();
        }
        return m_Dictionary ;}
    }
    
    public override void Config()
    {
        if (!Configed) 
        {
            m_Dictionary=new Dictionary<string, EquipMixFormulaData>();  
            XmlDocument doc = new XmlDocument ();
            doc.XmlResolver = null;
            doc.LoadXml (mData);
            XmlNodeList nodeList = doc.SelectNodes (XmlName + "/Property");
            foreach (XmlNode subNode in nodeList) {
                string No = subNode.Attributes.GetNamedItem ("No").Value;
                EquipMixFormulaData data = new EquipMixFormulaData();
                data.No = No;
                data.Name = subNode.Attributes.GetNamedItem("Name").Value;
                data.mEquipNos = new List<int>();
                data.mRequireNums = new List<int>();
                // Every child must carry both Type and Value attributes. A missing one makes
                // reading Value throw.
                XmlNodeList subSubNodeList = subNode.ChildNodes;
                foreach(XmlNode subSubNode in subSubNodeList)
                {
                    int type = int.Parse(subSubNode.Attributes.GetNamedItem("Type").Value);
                    string strValue = subSubNode.Attributes.GetNamedItem("Value").Value;;
                    if(type == 1)
                    {
                        // A value of "1001,2" adds equipment 1001 to mEquipNos and 2 to
                        // mRequireNums at the same position, keeping the two lists parallel. A
                        // value without exactly two parts is dropped with no error.
                        string[] valueArray = strValue.Split(',');
                        if(valueArray.Length == 2)
                        {
                            data.mEquipNos.Add(int.Parse(valueArray[0]));
                            data.mRequireNums.Add(int.Parse(valueArray[1]));
                        }
                    }
                    else if(type == 2)
                    {
                        // If a formula has several type-2 children, the last one's cost wins.
                        data.mCost = int.Parse(strValue);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("New type found in equip mix formula!");
                    }
                }
                // Add throws if two Property elements share the same No.
                m_Dictionary.Add ( No, data);
            }
            Configed = true;
        }
    }   
    
    public EquipMixFormulaData GetEquipMixFormulaItemData(string no)
    {
        if (!Configed)
        {
            this.Config();
        }
        if(m_Dictionary.ContainsKey(no))
        {
            return m_Dictionary[no] as EquipMixFormulaData;
        }
        return null;
    }
}
