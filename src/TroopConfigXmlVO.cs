/*
 * Loads troop level definitions from TroopConfig/Property nodes into a table keyed by No, parsing
 * the stats to ints and floats. Both getTroopConfig and TroopConfigDict configure on first use
 * from the text set through Data, and both read the same dictionary afterwards.
 */
using System.Xml;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;


public class TroopConfigXmlVO : BaseXmlVO
{
	public string XmlName = "TroopConfig";
	private string mData;
	
	private Dictionary<string,TroopConfigItemData> m_Dictionary;
	public Dictionary<string,TroopConfigItemData> TroopConfigDict {get{if(!Configed){Config();} return m_Dictionary;}}
	
	public TroopConfigXmlVO()
	{
		
	}
	
	public string Data{set {mData = value;}}
	
	/// <summary>
	/// Returns the entry for a No, or null when none exists.
	/// </summary>
	public TroopConfigItemData getTroopConfig(string no)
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

	public override void Config()
	{
		if (!Configed)
		{
			m_Dictionary = new Dictionary<string, TroopConfigItemData>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);
			XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");
			
			foreach (XmlNode xnode in xnl)
			{
				// Every attribute read below is required. GetNamedItem returns null for a missing
				// one, and the Value read throws. Numeric attributes also throw when int.Parse or
				// float.Parse cannot read the text.
				string noValue=xnode.Attributes.GetNamedItem("No").Value;
				
				TroopConfigItemData mTroopConfigItemData = new TroopConfigItemData();
				
				mTroopConfigItemData.No = noValue;
				
				mTroopConfigItemData.NextLevelNo = xnode.Attributes.GetNamedItem("NextLevelNo").Value;
				
				// LevelExp is an int, so a value beyond the int range throws OverflowException.
				mTroopConfigItemData.LevelExp = int.Parse(xnode.Attributes.GetNamedItem("LevelExp").Value);
				
				mTroopConfigItemData.Name = xnode.Attributes.GetNamedItem("Name").Value;
				
				mTroopConfigItemData.Module = xnode.Attributes.GetNamedItem("Module").Value;
				
				mTroopConfigItemData.AttSpe = int.Parse(xnode.Attributes.GetNamedItem("AttSpe").Value);
				
				// Any value above zero counts as true, so "1" or "2" gives true, while "0" or "-1"
				// gives false.
				mTroopConfigItemData.IsSpe =(int.Parse(xnode.Attributes.GetNamedItem("IsSpe").Value)>0)?true:false;
				
				mTroopConfigItemData.Skill = xnode.Attributes.GetNamedItem("Skill").Value;
				
				mTroopConfigItemData.SkillName = xnode.Attributes.GetNamedItem("SkillName").Value;
				
				mTroopConfigItemData.attackFps = int.Parse(xnode.Attributes.GetNamedItem("attackFps").Value);
				
				// attackFps, Fps1, nomalFps and walkFps must match the attribute names exactly as
				// spelled here, or the read throws.
				mTroopConfigItemData.Fps1 = int.Parse(xnode.Attributes.GetNamedItem("Fps1").Value);
				
				mTroopConfigItemData.nomalFps = int.Parse(xnode.Attributes.GetNamedItem("nomalFps").Value);
				
				mTroopConfigItemData.walkFps = int.Parse(xnode.Attributes.GetNamedItem("walkFps").Value);
				
				// speed is an int, so a decimal such as "1.5" fails int.Parse.
				mTroopConfigItemData.speed = int.Parse(xnode.Attributes.GetNamedItem("speed").Value);

				// float.Parse uses the invariant culture, so the text reads the same
				// under any device culture.
				mTroopConfigItemData.DelayTime = float.Parse(xnode.Attributes.GetNamedItem("DelayTime").Value, CultureInfo.InvariantCulture);
				
				mTroopConfigItemData.SoldierType = int.Parse(xnode.Attributes.GetNamedItem("SoldierType").Value);
				
				mTroopConfigItemData.Color = int.Parse(xnode.Attributes.GetNamedItem("Color").Value);

				mTroopConfigItemData.Attack = int.Parse(xnode.Attributes.GetNamedItem("Attack").Value);

				mTroopConfigItemData.Rate = int.Parse(xnode.Attributes.GetNamedItem("Rate").Value);

				mTroopConfigItemData.Combo = int.Parse(xnode.Attributes.GetNamedItem("Combo").Value);

				// The XML attribute is CostCoin, stored in CoinCost; in the same way, DefMul below
				// goes to Defmul.
				mTroopConfigItemData.CoinCost = int.Parse(xnode.Attributes.GetNamedItem("CostCoin").Value);

				mTroopConfigItemData.PauseTime = float.Parse(xnode.Attributes.GetNamedItem("PauseTime").Value, CultureInfo.InvariantCulture);

				mTroopConfigItemData.Defmul = float.Parse(xnode.Attributes.GetNamedItem("DefMul").Value, CultureInfo.InvariantCulture);

				mTroopConfigItemData.SuckMul = float.Parse(xnode.Attributes.GetNamedItem("SuckMul").Value, CultureInfo.InvariantCulture);

				mTroopConfigItemData.CommonAtk = int.Parse(xnode.Attributes.GetNamedItem("CommonAtk").Value);

				mTroopConfigItemData.CommonAtkAdd = int.Parse(xnode.Attributes.GetNamedItem("CommonAtkAdd").Value);

				mTroopConfigItemData.CommonCombo = int.Parse(xnode.Attributes.GetNamedItem("CommonCombo").Value);

				mTroopConfigItemData.CommonComboAdd = int.Parse(xnode.Attributes.GetNamedItem("CommonComboAdd").Value);
				
				mTroopConfigItemData.Icon = xnode.Attributes.GetNamedItem("Icon").Value;
				
				// A repeated No makes Add throw and leaves Configed false, so the next access
				// rebuilds the table from scratch.
				m_Dictionary.Add(noValue, mTroopConfigItemData);
			}
			Configed = true;
		}
	}
}
