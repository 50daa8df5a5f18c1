/*
 * Loads tip texts from Tips/Tip nodes into a table keyed by the integer No, and returns a tip by
 * number or at random.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 显示tips的配置文件
/// </summary>
public class TipsXmlVO:BaseXmlVO
{
	public string XmlName = "Tips";
	private string mData;
	
	private Dictionary<int,string> mDicTips;
	
	public TipsXmlVO()
	{
		
	}
	
	public string Data {
		set {
			mData = value;
		}
	}
	
	public override void Config()
	{
		if (!Configed)
		{
			mDicTips = new Dictionary<int, string>();
			
			XmlDocument xml = new XmlDocument();
			
			xml.LoadXml(mData);
			XmlNodeList xnl=xml.SelectNodes("Tips/Tip");
			
			foreach (XmlNode xnode in xnl)
			{
				int no = int.Parse(xnode.Attributes.GetNamedItem("No").Value);
				
				string content = xnode.Attributes.GetNamedItem("Text").Value;
				
				mDicTips.Add(no,content);
			}
			
			Configed = true;
		}
	}
	
	/// <summary>
	/// 随机出来一个提示
	/// </summary>
	public string GetRandomTip()
	{
		if (!Configed)
		{
			Config();
		}
		
		int randomTipLength=mDicTips.Count;
		
		// With ints, Random.Range excludes the upper bound and gives 0 to Count-1. That number is
		// then used as a key, so tips must be numbered from 0 with no gaps. With tips 0, 1 and 2
		// every draw is found, but with tips 1 to 3 a draw of 0 throws.
		int randomTipCount=UnityEngine.Random.Range(0,randomTipLength);
		
		return mDicTips[randomTipCount];
	}
	
	public  string GetTip(int no)
	{
		if (!Configed)
		{
			Config();
		}
		if (mDicTips.ContainsKey(no))
		{
			return mDicTips[no];
		}
		return "null";
	}
}
