/*
 * Loads SkillConfig/Property nodes into a table from No to a SkillConfigItemData carrying the No,
 * Name and Description.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;


public class SkillConfigXmlVO : BaseXmlVO
{
	public string XmlName = "SkillConfig";
	private string mData;
	
	private Dictionary<string,SkillConfigItemData> m_Dictionary;
	/// <summary>
	/// Configures on first read and then returns the same dictionary; Data must be set before that
	/// read.
	/// </summary>
	public Dictionary<string,SkillConfigItemData> SkillConfigDict {get{if(!Configed){Config();} return m_Dictionary;}}
	
	public SkillConfigXmlVO()
	{
		
	}

	public string Data{set {mData = value;}}
	
	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, SkillConfigItemData>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName +  "/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				// Each Property needs No, Name and Description; a missing one leaves GetNamedItem
				// null, and the Value read throws.
				string noValue=xnode.Attributes.GetNamedItem("No").Value;
				
				SkillConfigItemData mSkillConfigItemData = new SkillConfigItemData();
				
				mSkillConfigItemData.No = noValue;
				
				mSkillConfigItemData.Name = xnode.Attributes.GetNamedItem("Name").Value;
				
				mSkillConfigItemData.Description = xnode.Attributes.GetNamedItem("Description").Value;
				
				// A repeated No makes Add throw.
				m_Dictionary.Add(noValue, mSkillConfigItemData);
			}
			Configed = true;
		}
	}
}

public class SkillConfigItemData
{
	public string No;
	
	public string Name;
	
	public string Description;
}
