/*
 * Parses carbon XML into an ordered list of CarbonData, each holding its SubCarbonData entries in
 * file order, and finds entries by linear search. Lookups by number and by combined ID parse
 * lazily on first call. GetSubCarbonData goes through GetSubCarbon, so it parses too.
 * GetSubCarbonDataByIndexes indexes the list directly by position.
 */
using System.Xml;
using System.Collections.Generic;
using System;

public class CarbonXmlVO : BaseXmlVO {

	/// <summary>
	/// The name of the xml.
	/// </summary>
	public string XmlName = "Carbon";

	/// <summary>
	/// The data of the xml.
	/// </summary>
	private string mData;

	/// <summary>
	/// The all carbon data.
	/// </summary>
	private List<CarbonData>mCarbonData;

	public string Data {
		set {
			mData = value;
		}
	}

	public override void Config ()
	{
		if (!Configed) {
			// A list rather than a dictionary, so duplicate numbers are kept, and each search
			// method decides which match wins.
			mCarbonData = new List<CarbonData>();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml (mData);
			XmlNodeList nodeList = doc.SelectNodes ("Carbon/Property");
			foreach (XmlNode subNode in nodeList) {
				string no = subNode.Attributes.GetNamedItem ("No").Value;
				string name = subNode.Attributes.GetNamedItem ("Name").Value;
				int level = int.Parse (subNode.Attributes.GetNamedItem ("Level").Value);
				CarbonData carbonData = new CarbonData();
				List<SubCarbonData> subCarbons = new List<SubCarbonData>();
				carbonData.no = no;
				carbonData.name = name;
				carbonData.level = level;
				carbonData.subCarbons = subCarbons;

				// Each child is read as a sub-carbon and must carry all the attributes below, or
				// reading Value throws.
				XmlNodeList subCabonNodeList = subNode.ChildNodes;
				foreach(XmlNode sub in subCabonNodeList) {
					string subNo = sub.Attributes.GetNamedItem("No").Value;
					int cancelType = int.Parse(sub.Attributes.GetNamedItem("CancelType").Value);
					string subName = sub.Attributes.GetNamedItem("Name").Value;
					int x = Convert.ToInt32(sub.Attributes.GetNamedItem("X").Value);
					int y = Convert.ToInt32(sub.Attributes.GetNamedItem("Y").Value);
					string enemyXml = sub.Attributes.GetNamedItem("EnemyXml").Value;
					string fightBg = sub.Attributes.GetNamedItem("FightBG").Value;
					string ornament = sub.Attributes.GetNamedItem("Ornament").Value;
					int costForce = Convert.ToInt32(sub.Attributes.GetNamedItem("CostForce").Value);
					int needLevel = Convert.ToInt32(sub.Attributes.GetNamedItem("NeedLevel").Value);
					string dropItemNo = sub.Attributes.GetNamedItem("DropItemNo").Value;
					string strBossNo = sub.Attributes.GetNamedItem("BossNo").Value;
					string strBossDesc = sub.Attributes.GetNamedItem("BossDesc").Value;
					string strCarbonDesc = sub.Attributes.GetNamedItem("CarbonDesc").Value;
					string srtWaves = sub.Attributes.GetNamedItem("Waves").Value;
					string strSkillDesc = sub.Attributes.GetNamedItem("SkillDescription").Value;


					SubCarbonData subCarbonData = new SubCarbonData();
					subCarbonData.no = subNo;
					subCarbonData.cancelType = cancelType;
					subCarbonData.name = subName;
					subCarbonData.x = x;
					subCarbonData.y = y;
					subCarbonData.enemyXml = enemyXml;
					subCarbonData.fightBg = fightBg;
					subCarbonData.costForce = costForce;
					subCarbonData.needLevel = needLevel;
					subCarbonData.ornament = ornament;
					subCarbonData.dropItemNo = dropItemNo;
					subCarbonData.strBossNo = strBossNo;
					subCarbonData.strBossDesc = strBossDesc;
					subCarbonData.strCarbonDesc =strCarbonDesc;
					subCarbonData.srtWaves = srtWaves;
					subCarbonData.strSkillDesc = strSkillDesc;
					subCarbons.Add(subCarbonData);
				}
				mCarbonData.Add(carbonData);
			}
			Configed = true;
		}
	}
	
	public SubCarbonData GetSubCarbonData(string carbon, string subCarbon) {
		List<SubCarbonData> subCarbonDatas = GetSubCarbon(carbon);
		SubCarbonData subCarbonData = null;
		// An unknown carbon makes GetSubCarbon return null, so reading Count throws
		// NullReferenceException. A known carbon without the requested sub-number gives null.
		for (int i = 0; i < subCarbonDatas.Count; i++) {
			if(subCarbonDatas[i].no == subCarbon){
				subCarbonData = subCarbonDatas[i];
				break;
			}
		}
		return subCarbonData;
	}

	/// <summary>
	/// Gets the sub carbon by their no.
	/// </summary>
	/// <returns>The sub carbon.</returns>
	public List<SubCarbonData> GetSubCarbon(string no) {
		if (!Configed) {
			this.Config();
		}
		List<SubCarbonData> datas = null;
		for (int i = 0, l = mCarbonData.Count; i < l; i++) {
			if(mCarbonData[i].no == no){
				datas = mCarbonData[i].subCarbons;
				// Because of continue, the scan keeps going, so if several carbons share the
				// number, the last one's list is returned.
				continue;
			} 
		}
		return datas;
	}

	/// <summary>
	/// Gets the carbonData by their no.
	/// </summary>
	/// <returns>The carbon.</returns>
	public CarbonData GetCarbon(string no) {
		if (!Configed) {
			this.Config();
		}
		CarbonData data = null;
		for (int i = 0, l = mCarbonData.Count; i < l; i++) {
			if(mCarbonData[i].no == no){
				data = mCarbonData[i];
				break;
			}
		}
		return data;
	}

	public SubCarbonData GetSubCarbonByID(string id) {
		if (!Configed) {
			this.Config();
		}
		CarbonData data = null;
		SubCarbonData subData = null;
		// The last two characters are the sub-carbon number and the rest is the carbon number. For
		// example, "10203" looks for carbon "102" and sub-carbon "03". An id shorter than two
		// characters makes Substring throw.
		string carbon = id.Substring(0, id.Length - 2);
		string subCarbon = id.Substring(id.Length - 2, 2);
		for (int i = 0, l = mCarbonData.Count; i < l; i++) {
			data = mCarbonData[i];
			if(data.no == carbon){

				for (int j = 0, jl = data.subCarbons.Count; j< jl; j++) {
					subData = data.subCarbons[j];
					if(subData.no == subCarbon){
						return subData;
					}
				}
			}
		}
		// Reached when no carbon matches, or when every carbon with that number lacks the
		// sub-number. Each carbon sharing the number is searched in turn.
		return null;
	}

	public SubCarbonData GetSubCarbonDataByIndexes(int carbonIndex, int subCarbonIndex) {
		SubCarbonData result = null;
		// Both indexes are 1-based positions in file order: (1, 1) gives the first sub-carbon of
		// the first carbon. A value of 0 or one past the end throws ArgumentOutOfRangeException.
		result = mCarbonData[carbonIndex - 1].subCarbons[subCarbonIndex - 1];
		return result;
	}

	public List<string> getMonsterNoList( string bossNo)
	{
		if (!Configed) 
		{
			this.Config();
		}
		List<string> noList=new List<string>();
		// Splits on commas without trimming, so "a, b" yields "a" and " b". The list keeps the
		// order of the string.
		string[] temp=bossNo.Split(',');
		for(int i=0;i<temp.Length;i++)
		{
			noList.Add(temp[i]);
		}
		return noList;
	}
}

public class CarbonData{
	public string no;
	public string name;
	public int level;
	public List<SubCarbonData> subCarbons;

	public CarbonData(){

	}

}

public class SubCarbonData{
	public string no;
	public int cancelType;
	public string name;
	public int x;
	public int y;
	public string enemyXml;
	public string fightBg;
	public string ornament;
	public int costForce;
	public int needLevel;
	public string dropItemNo;
	public string strBossNo;
	public string strBossDesc;
	public string strCarbonDesc;
	public string srtWaves;

	public string strSkillDesc;
}
