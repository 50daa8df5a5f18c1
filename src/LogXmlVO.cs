/*
 * Flattens log entries from the XML set through Data into one text block, built once and returned
 * by GetText.
 */
using UnityEngine;
using System.Xml;

public class LogXmlVO : BaseXmlVO
{
    public string XmlName = "Log";

    private string mText = string.Empty;

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    public override void Config()
    {
        if (this.Configed == false)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            //记载列表
            XmlNodeList xnl = doc.SelectNodes("Log/Property");
            foreach (XmlNode node in xnl)
            {
                string no = node.Attributes.GetNamedItem("No").Value;
                string text = node.Attributes.GetNamedItem("Text").Value;
                // Each Property adds one line made of No, a comma and a space, then Text. No 1
                // with Text start becomes 1, start followed by a newline, in document order.
                mText += no;
                mText += ", ";
                mText += text;
                mText += "\n";
            }
            this.Configed = true;
        }
    }

    public string GetText()
    {
        if (this.Configed == false)
        {
            this.Config();
        }
        return mText;
    }
}
