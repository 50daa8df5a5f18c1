/*
 * Parses localized text rows into a dictionary keyed by one integer composed from MainNo, SubNo
 * and Index. Setting Data clears Configed, so assigning another language's text makes the next
 * LocalizationDict access parse again. The language name is used only in the duplicate-key
 * message.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class LocalizationTextXmlVO : BaseXmlVO
{
    public string XmlName = "Localization";

    private string mData;

    public string Data
    {
        set { mData = value; Configed = false; }
    }
    //LocalizationComponent中的
    private string language;

    /// <summary>
    /// 语言，LocalizationComponent中的Language
    /// </summary>
    public string LANGUAGE
    {
        get { return language; }
        set { language = value; }
    }

    //KEY:No
    private Dictionary<int, LocalizationText> m_Dictionary;

    public Dictionary<int, LocalizationText> LocalizationDict
    {
        get
        {
            if (this.Configed == false)
            {
                this.Config();
            }
            return m_Dictionary;
        }
    }
    public override void Config()
    {
        if (this.Configed == false)
        {
            m_Dictionary = new Dictionary<int, LocalizationText>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                int mainno = int.Parse(node.Attributes.GetNamedItem("MainNo").Value);

                int subno = int.Parse(node.Attributes.GetNamedItem("SubNo").Value);

                int index = int.Parse(node.Attributes.GetNamedItem("Index").Value);
                
                LocalizationText data = new LocalizationText();

                // Packs the three numbers into one key: mainno 3, subno 12 and index 7 give
                // 30,000,000 + 1,200,000 + 7 = 31,200,007. Keys stay distinct only while index is
                // below 100,000 and subno is below 100, and a mainno above 214 exceeds the int
                // range.
                data.No = mainno * 100 * 100000 + subno * 100000 + index;

                var xntmp = node.Attributes.GetNamedItem("Value");
                // A row with no Value attribute is logged by its key and skipped rather than
                // stored.
                if( xntmp == null )
                {
                    Debug.LogError(data.No);
                    continue;
                }
                data.Value = xntmp.Value;
                
                if( data.Value == null )
                {
                    Debug.LogError(data.No);
                }

                // On a repeated key the first row is kept, and the duplicate is logged and shown
                // on screen through PromptManager instead of throwing.
                if ( m_Dictionary.ContainsKey(data.No) == true )
                {
                    Debug.LogError("马上RTX：李雷1\r\n" + language + ":" + mainno + "-" + subno + "-" + index +"又重复了！\r\n" + data.No);
                    PromptManager.Instance.ShowText("马上RTX：李雷1\r\n" + language + ":" + mainno + "-" + subno + "-" + index + "又重复了！\r\n" + data.No);
                    continue;
                }

                m_Dictionary.Add(data.No, data);
            }

            this.Configed = true;
        }
    }

    /// <summary>
    /// Does not read this class's dictionary; it forwards the request to the LocalizationManager
    /// singleton.
    /// </summary>
    public string GetLocText( string no )
    {
        return LocalizationManager.Instance.GetLocText( no );
    }
}
