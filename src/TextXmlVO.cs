/*
 * Loads game text strings from text/String nodes into a table keyed by Name and returns the text
 * for a name.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;


public class TextXmlVO:BaseXmlVO
{
	public string XmlName = "Text";
	private string mData;
	
	private Dictionary<string,GameTextInfo> mDicText;
	
	/// <summary>
	/// Unlike GetText, this getter does not configure; it returns null until Config has run.
	/// </summary>
	public Dictionary<string,GameTextInfo> mDict{get{return mDicText;}}
	
	public TextXmlVO()
	{
		
	}
	
	public string Data { set { mData = value; } }
	
	public override void Config()
	{
		if (!Configed)
		{
			mDicText = new Dictionary<string, GameTextInfo>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes("text/String");
			
			foreach (XmlNode xnode in xnl)
			{
				string name = xnode.Attributes.GetNamedItem("Name").Value;
				
				string content = xnode.Attributes.GetNamedItem("Text").Value;
				
				GameTextInfo mMessage = new GameTextInfo();
				
				mMessage.name = name;
				
				mMessage.text = content;
				
				// A repeated Name makes Add throw.
				mDicText.Add(name, mMessage);
			}
			Configed = true;
		}
	}
	
	public string GetText(string no)
	{
		if (!Configed)
		{
			Config();
		}
		if (mDicText.ContainsKey(no))
		{
			return mDicText[no].text;
		}
		// A missing name yields the four-letter string "null", not a null reference.
		return "null";
	}
}
