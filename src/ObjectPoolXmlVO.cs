/*
 * Reads object pool settings, each a url and a count, from the XML set through Data into a
 * dictionary keyed by url.
 */
using System.Collections.Generic;
using System.Xml;

public class ObjectPoolXmlVO : BaseXmlVO
{
    public string XmlName = "ObjectPool";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    private Dictionary<string, ObjectPoolData> mDicObjectPool;

    public override void Config()
    {
        if (this.Configed == false)
        {
            mDicObjectPool = new Dictionary<string, ObjectPoolData>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList xnl = doc.SelectNodes("ObjectPool/Property");
            foreach (XmlNode node in xnl)
            {
                ObjectPoolData data = new ObjectPoolData();
                data.url = node.Attributes.GetNamedItem("url").Value;
                // Convert.ToInt32 parses the count string and throws FormatException if it is not
                // an integer.
                data.count = System.Convert.ToInt32(node.Attributes.GetNamedItem("count").Value);
                // Keyed by url, so two Property elements with the same url throw
                // ArgumentException.
                mDicObjectPool.Add(data.url, data);
            }
            this.Configed = true;
        }
    }

    //no是文件名,请看 banner.xml
    public int GetObjectPoolCount(string no)
    {
        if (this.Configed == false)
        {
            this.Config();
        }
        return  30;
    }
}

/// <summary>
/// One pool entry as read from a Property element.
/// </summary>
public class ObjectPoolData
{
    public string url;

    public int count;
}
