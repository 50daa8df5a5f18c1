/*
 * Holds a private table from a key to a list of FightPlayInfo. Config leaves the table unchanged.
 * GetText returns the list for a key, or null when the key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 士兵技能配置
 */
public class SoldierSkillXmlVO:BaseXmlVO
{
	public string XmlName = "FightSkillXml";
	
	private string mData;
	
	Dictionary<string,List<FightPlayInfo>> mDicText=new Dictionary<string,List<FightPlayInfo>>();

	public SoldierSkillXmlVO()
	{
		
	}

	public string Data {
		set {
			mData = value;
		}
	}
	
	public override void Config()
	{
	}
	
	public  List<FightPlayInfo> GetText(string no)
	{
		if (mDicText.ContainsKey(no))
		{
			return mDicText[no];
		}
		return null;
	}
}
