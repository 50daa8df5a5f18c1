/*
 * Parses the Versions XML text once on first use and keeps the ID attribute of its first Version
 * element; GetVersion returns that ID and triggers the parse if needed.
 */
using UnityEngine;
using System.Xml;

public class VersionXmlVO : BaseXmlVO {

	private string mData;
    private VersionData mVersionData;
	public string XmlName = "Versions";

	public string Data
	{
		set { mData = value; }
	}

	public override void Config()
	{
		if (!Configed) 
		{	
		  mVersionData = new VersionData();
		  XmlDocument xmlDoc = new XmlDocument();
		  xmlDoc.LoadXml(mData);
			XmlNodeList xmlNodes = xmlDoc.SelectNodes("Versions/Version");
			foreach (XmlNode xmlNode in xmlNodes) {
				string key = xmlNode.Attributes.GetNamedItem("ID").Value;
				mVersionData.ID = key;
                // Only the first Version element is read. With none, ID stays null and GetVersion
                // returns null.
                break;
			}

			Configed = true;
		}
	}

    public string GetVersion()
    {
        if (!Configed)
            Config();

        return mVersionData.ID;
    }
}

public class VersionData
{
    public string ID;
}
