/*
 * Builds a table from name type to RandomRoleName by loading Config/RandomName from Resources, not
 * from the text given through Data. The mDict getter triggers that load once, and later reads
 * return the same dictionary.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 随机名称配置文件
/// </summary>
public class RandomNameXmlVO:BaseXmlVO
{
	public string XmlName = "RandomName";
	private string mData;
	
	private Dictionary<string,RandomRoleName> m_Dictionary;//增强之后的字典，每次加载的时候填充
	
	public Dictionary<string,RandomRoleName> mDict{get{if(!Configed){ConfigWithAdditionalData();} return m_Dictionary;}}

	public RandomNameXmlVO()
	{
		
	}

	public string Data{set {mData = value;}}
	

	/// <summary>
	/// 增强版，如果之前已经做过初始化，就不用再做重复的操作，设置增强字典
	/// </summary>
	public void ConfigWithAdditionalData()
	{
		if (!Configed)
		{
			string contentStr=string.Empty;
			string path = string.Empty;
			
			path = "Config/" + XmlName;
			
			// The loaded asset text replaces any value set through Data. If the asset is not
			// found, the cast yields null and ToString throws.
			TextAsset textAsset = Resources.Load(path) as TextAsset;
			mData=textAsset.ToString();
			
			m_Dictionary = new Dictionary<string, RandomRoleName>();

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");

			foreach (XmlNode xnode in xnl)
			{
				RandomRoleName mRandomRoleName = new RandomRoleName();
				
				mRandomRoleName.type = xnode.Attributes.GetNamedItem("Type").Value;
				
				mRandomRoleName.text = xnode.Attributes.GetNamedItem("Text").Value;
				
				// Keyed by the Type attribute; a repeated Type makes Add throw.
				m_Dictionary.Add(mRandomRoleName.type, mRandomRoleName);
			}
			Configed = true;
		}
	}
}
