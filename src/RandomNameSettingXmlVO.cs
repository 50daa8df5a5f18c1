/*
 * Loads random-name category entries, each a No and a Name, into a table keyed by No, and returns
 * an entry by that key.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 随机名称分类配置文件
/// </summary>
public class RandomNameSettingXmlVO:BaseXmlVO
{
	public string XmlName = "RandomNameSettings";
	private string mData;
	
	private Dictionary<string,RadomNameData> m_Dictionary;//随机名称的属性

	public RandomNameSettingXmlVO()
	{
		
	}
	
	public string Data { set { mData = value; } }
	
	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, RadomNameData>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			// The path uses the fixed root "Settings", not XmlName, and each Property needs both
			// No and Name attributes.
			XmlNodeList xnl = xml.SelectNodes("Settings/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				string noValue=xnode.Attributes.GetNamedItem("No").Value;
				
				string name=xnode.Attributes.GetNamedItem("Name").Value;
				
				RadomNameData mMessage = new RadomNameData();
				
				mMessage.no = noValue;
				
				mMessage.name = name;
				
				// A repeated No makes Add throw.
				m_Dictionary.Add(noValue, mMessage);
			}
			Configed = true;
		}
	}
	
	/// <summary>
	/// Configures on first use from the text set through Data; an unknown key returns null.
	/// </summary>
	public RadomNameData GetText(string no)
	{
		if (!Configed)
		{
			Config();
		}
		if (m_Dictionary.ContainsKey(no))
		{
			return m_Dictionary[no];
		}
		return null;
	}
}

public class RadomNameData
{
	public string no;
	
	public string name;
}
