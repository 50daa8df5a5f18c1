/*
 * Loads item definitions from Props/Property nodes into a table keyed by the No attribute and
 * looks items up by that string. Config runs once, at the latest on the first GetPropData call,
 * and reads Data, which must be set by then.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具配置文件
/// </summary>
public class PropXmlVO:BaseXmlVO
{
	public string XmlName = "Props";
	private string mData;
	
	private Dictionary<string,PropData> m_Dictionary;

	public PropXmlVO()
	{
		
	}

	public string Data { set { mData = value; } }

	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, PropData>();

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");

			foreach (XmlNode xnode in xnl)
			{
				PropData mPropData = new PropData();
				mPropData.No = xnode.Attributes.GetNamedItem("No").Value;
				mPropData.Name = xnode.Attributes.GetNamedItem("Name").Value;
				mPropData.Icon = xnode.Attributes.GetNamedItem("Icon").Value;
				mPropData.Des = xnode.Attributes.GetNamedItem("Des").Value;
				// Every listed attribute is required. A missing one makes GetNamedItem return
				// null, and the Value read throws. The numeric attributes must also parse as ints.
				// LevelLimit is stored as LimitLevel and SoldierExp as soldierExp.
				mPropData.LimitLevel = int.Parse(xnode.Attributes.GetNamedItem("LevelLimit").Value);
				mPropData.Sale = int.Parse(xnode.Attributes.GetNamedItem("Sale").Value);
				mPropData.CanUse = int.Parse(xnode.Attributes.GetNamedItem("CanUse").Value);
				mPropData.Quality = int.Parse(xnode.Attributes.GetNamedItem("Quality").Value);
				mPropData.Value = int.Parse(xnode.Attributes.GetNamedItem("Value").Value);
				mPropData.soldierExp = int.Parse(xnode.Attributes.GetNamedItem("SoldierExp").Value);
				// A repeated No is logged and skipped, so the first definition wins.
				if (m_Dictionary.ContainsKey(mPropData.No))
				{
					UnityEngine.Debug.LogError(mPropData.No);
				}
				else
				{
					m_Dictionary.Add(mPropData.No, mPropData);
				}
			}
			Configed = true;
		}
	}

	public PropData GetPropData(string no)
	{
		if (!Configed)
		{
			Config();
		}
		
		// A missing key logs the key and returns null, so callers see null rather than an
		// exception.
		if (!m_Dictionary.ContainsKey(no))
		{
			UnityEngine.Debug.LogError("not has this key:" + no);
			return null;
		}
		return m_Dictionary[no];
	}
}

public class PropData
{
	public string No;
	/// <summary>
	/// 名字
	/// </summary>
	public string Name;
	/// <summary>
	/// 图标
	/// </summary>
	public string Icon;
	/// <summary>
	/// 售价
	/// </summary>
	public int Value;
	/// <summary>
	/// 道具描述
	/// </summary>
	public string Des;
	/// <summary>
	/// 限制等级
	/// </summary>
	public int LimitLevel;
	/// <summary>
	/// 出售
	/// </summary>
	public int Sale;
	/// <summary>
	/// 是否能使用
	/// </summary>
	public int CanUse;
	/// <summary>
	/// 品质
	/// </summary>
	public int Quality;
	//当前道具能增加的战士经验
	public int soldierExp;
}
