/*
 * Maps numeric error codes to localized messages. On first use it reads code/value pairs from item
 * elements under an error root, and it passes the stored value to the localization text lookup.
 */
using System.Collections.Generic;
using System.Xml;

public class ErrorCodeXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "ErrorCode";

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    // 配置XML
    public override void Config()
    {
        if (!Configed)
        {
            mDicError = new Dictionary<string, string>();


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes("error/item");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                string _Code = xmlNode.Attributes.GetNamedItem("code").Value;
                string _Value = xmlNode.Attributes.GetNamedItem("value").Value;
                // When a code repeats, the first value is kept and later ones are ignored.
                if (mDicError.ContainsKey(_Code))
                {
                }
                else
                {
                    mDicError.Add(_Code, _Value);
                }
            }
            Configed = true;
        }
    }

    Dictionary<string, string> mDicError;
    public string GetErrorCode(int errorCode)
    {
        if (!Configed)
        {
            Config();
        }

        // The int is turned into text for the key, so 1001 looks up "1001"; an unknown code is
        // returned as that same text instead of a message.
        if (mDicError.ContainsKey(errorCode+""))
        {
            return XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(mDicError[errorCode+""]);
        }
        else
        {
            return errorCode+"";
        }
    }
}
