/*
 * Loads Settings/Property nodes into a table from No to a SettingsData that holds the No and its
 * raw Value string.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;


public class SettingsXmlVO : BaseXmlVO
{
	public string XmlName = "Settings";
	private string mData;
	
	private Dictionary<string,SettingsData> m_Dictionary;
	/// <summary>
	/// Reading the property configures on first access, so Data must already be set.
	/// </summary>
	public Dictionary<string,SettingsData> SettingsDict {get{if(!Configed){Config();} return m_Dictionary;}}
	
	public SettingsXmlVO()
	{
		
	}

	public string Data{set {mData = value;}}
	
	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, SettingsData>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName +  "/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				string noValue=xnode.Attributes.GetNamedItem("No").Value;
				
				SettingsData mSettingsData = new SettingsData();
				
				mSettingsData.No = noValue;
				
				mSettingsData.Value = xnode.Attributes.GetNamedItem("Value").Value;
				
				// A repeated No makes Add throw; values stay as text for callers to convert.
				m_Dictionary.Add(noValue, mSettingsData);
			}
			Configed = true;
		}
	}
}

public class SettingsData
{
	public string No;
	
	public string Value;
}
