/*
 * Loads SpecialSkillConfig/Property nodes into a table from No to a SpecialSkillConfigItemData
 * holding the No, Name and Description.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;


public class SpecialSkillConfigXmlVO : BaseXmlVO
{
	public string XmlName = "SpecialSkillConfig";
	private string mData;
	
	private Dictionary<string,SpecialSkillConfigItemData> m_Dictionary;
	/// <summary>
	/// Reading the property configures on first access; Data must be set before then.
	/// </summary>
	public Dictionary<string,SpecialSkillConfigItemData> SpecialSkillConfigDict {get{if(!Configed){Config();} return m_Dictionary;}}
	
	public SpecialSkillConfigXmlVO()
	{
		
	}

	public string Data{set {mData = value;}}
	
	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, SpecialSkillConfigItemData>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				// No, Name and Description are all required; a missing attribute leaves
				// GetNamedItem null, and the Value read throws.
				string noValue=xnode.Attributes.GetNamedItem("No").Value;
				
				SpecialSkillConfigItemData mSpecialSkillConfigItemData = new SpecialSkillConfigItemData();
				
				mSpecialSkillConfigItemData.No = noValue;
				
				mSpecialSkillConfigItemData.Name = xnode.Attributes.GetNamedItem("Name").Value;
				
				mSpecialSkillConfigItemData.Description = xnode.Attributes.GetNamedItem("Description").Value;
				
				// A repeated No makes Add throw and leaves Configed false, so a later access
				// parses again from the start.
				m_Dictionary.Add(noValue, mSpecialSkillConfigItemData);
			}
			Configed = true;
		}
	}
}

public class SpecialSkillConfigItemData
{
	public string No;
	
	public string Name;
	
	public string Description;
}
