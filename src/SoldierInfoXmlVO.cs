/*
 * Parses soldier skill entries, one for each element under the SoldierSkill root, into SoldierInfo
 * objects keyed by the Name attribute. GetText looks them up by that name.
 */
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class SoldierInfoXmlVO:BaseXmlVO
{
	public string XmlName = "SoldierSkill";
	
	private string mData;
	
	/// <summary>
	/// The table exists from construction and is filled by Config.
	/// </summary>
	Dictionary<string,SoldierInfo> mDicText=new Dictionary<string,SoldierInfo>();

	public SoldierInfoXmlVO()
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
			XmlDocument xml = new XmlDocument();
			
			xml.LoadXml(mData);
			
			if(xml!=null)
			{
				XmlNode root=xml.SelectSingleNode(XmlName);
				
				XmlNodeList childNodes=root.ChildNodes;
				
				// A child of the root that is not an element, such as a comment, is skipped.
				foreach(XmlNode node in childNodes)
				{
					SoldierInfo mSoldierInfo=new SoldierInfo();
					
					XmlElement xmlElement=node as XmlElement;
					if(xmlElement==null) continue;
					
					string no=xmlElement.GetAttribute("No").ToString();
					string name=xmlElement.GetAttribute("Name").ToString();
					string skill=xmlElement.GetAttribute("skill").ToString();
					// GetAttribute returns an empty string for a missing attribute, so mp, attack
					// and combo must be present and parse as ints, and defmul and pausetime as
					// floats.
					int mp=int.Parse(xmlElement.GetAttribute("mp"));
					int attack=int.Parse(xmlElement.GetAttribute("attack"));
					int combo=int.Parse(xmlElement.GetAttribute("combo"));
					string skillname=xmlElement.GetAttribute("skillname").ToString();
					float defmul=float.Parse(xmlElement.GetAttribute("defmul"), CultureInfo.InvariantCulture);
					float pausetime=float.Parse(xmlElement.GetAttribute("pausetime"), CultureInfo.InvariantCulture);
					
					mSoldierInfo.attack=attack;
					mSoldierInfo.combo=combo;
					mSoldierInfo.mp=mp;
					mSoldierInfo.skillname=skillname;
					mSoldierInfo.skillType=skill;
					mSoldierInfo.defmul=defmul;
					mSoldierInfo.pausetime=pausetime;
					
					// The indexer overwrites, so a later element with the same Name replaces the
					// earlier one instead of throwing.
					mDicText[name]=mSoldierInfo;
				}
			}
		}
		Configed = true;
	}
	
	/// <summary>
	/// The argument is matched against the Name attribute; an unknown name returns null.
	/// </summary>
	public  SoldierInfo GetText(string no)
	{
		if (!Configed)
		{
			Config();
		}
		if (mDicText.ContainsKey(no))
		{
			return mDicText[no];
		}
		return null;
	}
}
