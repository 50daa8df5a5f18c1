/*
 * Turns the plot trigger XML into a table from a numeric trigger key to a TriggerItem, with one
 * entry for each TriggerItem child of each Property group. Data must hold the XML text before
 * MPlotTriggerDic is first read. That first read runs Config once, and every later read returns
 * the same dictionary.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/**
 *  剧情触发配置数据管理
 */
public class PlotTriggerXmlVO:BaseXmlVO
{
	public string XmlName = "PlotTrigger";
	private string mData;
	/// <summary>
	/// Built only by ConfigData, and null until the first Config.
	/// </summary>
	private Dictionary<int,TriggerItem> mPlotTriggerDic;

	public PlotTriggerXmlVO()
	{
		
	}

	/**
	 * 配置剧情触发表格数据
	 * @param the text data for xml
	 */
	public string Data{
		set{mData = value;}
	}

	/**
	 * 返回含有剧情触发表格数据的词典
	 * @return mPlotTriggerDic
	 */
	public Dictionary<int,TriggerItem> MPlotTriggerDic{
		get{
			if (!Configed)
			{
				Config();
			}
			
			return mPlotTriggerDic;
		}
	}
	
	/**
	 * 如果数据没有加载完成，就会执行加载这段特殊数据
	 */
	public override void Config()
	{
		if (!Configed)
		{
			ConfigData();
			Configed = true;
		}
	}

	private void ConfigData()
	{
		mPlotTriggerDic=new Dictionary<int, TriggerItem>();
		
		XmlDocument xml=new XmlDocument();
		xml.LoadXml(mData);
		XmlNode root=xml.SelectSingleNode(XmlName);
		
		XmlElement xmlItem=(XmlElement)root;
		
		XmlNodeList soundNodes=root.SelectNodes("Property");
		foreach(XmlNode node in soundNodes)
		{
			//解析每一项
			XmlElement element = node as XmlElement;
			
			string groupNoStr=element.GetAttribute("No");
			
			XmlNodeList triggeritemNodes=node.SelectNodes("TriggerItem");
			
			foreach(XmlNode soundNode in triggeritemNodes)
			{
				element=soundNode as XmlElement;
				
				string indexStr = element.GetAttribute("Index");
				// The key is the group No and the item Index joined as text, then parsed, so No
				// "3" with Index "12" gives 312. Different pairs can join to the same number, for
				// example "1"+"23" and "12"+"3", and Add throws on a repeated key.
				string name=groupNoStr+indexStr;
				int intName=int.Parse(name);
				
				string triggerIdStr=element.GetAttribute("TriggerID");
				int triggerId=int.Parse(triggerIdStr);
				
				TriggerItem triggerItem=new TriggerItem();
				triggerItem.mTriggerIndex=intName;
				
				triggerItem.mTriggerId=triggerId;
				
				mPlotTriggerDic.Add(intName,triggerItem);
			}
		}
	}
}

public class TriggerItem
{
	public int mTriggerIndex;
	
	public int mTriggerId;
}
