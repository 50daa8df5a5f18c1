/*
 * Reads robot deployment times for each level from RobotFight/Property nodes and their Robot
 * children, keyed by level and robot number.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 练兵场机器人出战模式配置
/// </summary>
public class RobotFightXmlVO:BaseXmlVO
{
	public string XmlName = "RobotFight";
	private string mData;
	
	private Dictionary<string,string> mDic;

	public RobotFightXmlVO()
	{
		
	}

	public string Data { set { mData = value; } }

	public override void Config()
	{
		if (!Configed)
		{
			mDic=new Dictionary<string, string>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				int levelNo = int.Parse(xnode.Attributes.GetNamedItem("No").Value);

				XmlNodeList xList = xnode.SelectNodes("Robot");
				foreach(XmlNode node in xList)
				{
					int no = int.Parse(node.Attributes.GetNamedItem("No").Value);
					string robotTime = node.Attributes.GetNamedItem("RobotTime").Value;
					// Both numbers pass through int.Parse, so level "03" with robot "2" is stored
					// as "3_2", the same form GetRobotTime builds from its ints. A repeated pair
					// makes Add throw.
					mDic.Add(levelNo+"_"+no, robotTime);
				}
			}
			Configed = true;
		}
	}
	
	/// <summary>
	/// 返回机器人的出战时间配置
	/// </summary>
	public string GetRobotTime(int level, int no)
	{
		if (!Configed)
		{
			Config();
		}
		UnityEngine.Debug.LogError(level + "_" + no);
		// The indexer throws KeyNotFoundException for a pair that is not configured.
		string robotTimeStr = mDic[level + "_" + no];
		return robotTimeStr;
	}
}
