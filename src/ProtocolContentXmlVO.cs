/*
 * Reads the protocol text from ProtocolContent/String nodes and hands it to the static
 * UILoginController.m_ProtocolData field.
 */
using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// 协议配置文件
/// </summary>
public class ProtocolContentXmlVO:BaseXmlVO
{
	public string XmlName = "ProtocolContent";
	private string mData;

	public ProtocolContentXmlVO()
	{
		
	}

	public string Data { set { mData = value; } }

	public override void Config()
	{
		if (!Configed)
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes("ProtocolContent/String");

			foreach (XmlNode xnode in xnl)
			{
				string protocolContent = xnode.Attributes.GetNamedItem("Content").Value;

				// Each node overwrites the field, so only the last node's Content remains.
				UILoginController.m_ProtocolData = protocolContent;
			}
			Configed = true;
		}
	}
}
