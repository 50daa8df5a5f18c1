/*
 * Parses dragon-fight XML into a three-level tree. Levels are keyed by Property No, and waves
 * within a level are keyed by StageData No. Each wave holds an ordered list of FlowList entries,
 * and each of those holds an ordered list of Flow spawn entries. Both query methods parse lazily
 * on first call and then walk from level to wave to flow. GetDragonWaveInfo flattens the Flow
 * entries of one FlowList into FightPlayInfo objects, while GetWaveData returns the wave record
 * itself.
 */
using System.Xml;
using System.Collections.Generic;
using System;
using System.Globalization;

public class DragonFightXmlVO : BaseXmlVO {

	/// <summary>
	/// The name of the xml.
	/// </summary>
	public string XmlName = "DragonFight";
	
	/// <summary>
	/// The data of the xml.
	/// </summary>
	private string mData;

	private Dictionary<int,DragonLevelData> mDic;

	public string Data {
		set {
			mData = value;
		}
	}

	public override void Config ()
	{
		if (!Configed) {
			mDic = new Dictionary<int, DragonLevelData>();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml (mData);
			XmlNodeList nodeList = doc.SelectNodes (XmlName + "/Property");
			foreach (XmlNode subNode in nodeList) {
				int no = int.Parse (subNode.Attributes.GetNamedItem ("No").Value);
				DragonLevelData dragonLevelData = new DragonLevelData();
				dragonLevelData.No = no;
				Dictionary<int ,DragonWaveData> dragDateDic = new Dictionary<int, DragonWaveData>();
				// The wave dictionary is attached to the level before the StageData loop fills it,
				// so the level entry ends up holding the filled instance.
				dragonLevelData.DragonWaveDataDic = dragDateDic;

				// Add throws if two Property elements share the same No.
				mDic.Add(no,dragonLevelData);
				XmlNodeList subCabonNodeList = subNode.SelectNodes("StageData");
				foreach(XmlNode sub in subCabonNodeList) {
					int wave = int.Parse(sub.Attributes.GetNamedItem("No").Value);
					int type = int.Parse(sub.Attributes.GetNamedItem("Type").Value);
					string name = sub.Attributes.GetNamedItem("Name").Value;
					int dropMoney = int.Parse(sub.Attributes.GetNamedItem("DropMoney").Value);

					DragonWaveData dragonWaveDataData = new DragonWaveData();
					dragonWaveDataData.Wave = wave;
					dragonWaveDataData.Type = type;
					dragonWaveDataData.Name = name;
					dragonWaveDataData.DropMoney = dropMoney;

					// Wave numbers must be unique within one level or Add throws. The same wave
					// number may recur in other levels.
					dragDateDic.Add(wave,dragonWaveDataData);
					List<DragonFlowList> listDragonFlowList = new List<DragonFlowList>();
					dragonWaveDataData.FlowList = listDragonFlowList;
					XmlNodeList dragonFlowListNodeList = sub.SelectNodes("FlowList");
					foreach(XmlNode dragflow in dragonFlowListNodeList) {
						DragonFlowList dragonFlowList = new DragonFlowList();
						
						int flowIndex = int.Parse(dragflow.Attributes.GetNamedItem("No").Value);
						string bossNo = dragflow.Attributes.GetNamedItem("BossNo").Value;
						string desc = dragflow.Attributes.GetNamedItem("Desc").Value;
						dragonFlowList.FlowIndex = flowIndex;
						dragonFlowList.BossNo = bossNo;
						dragonFlowList.Desc = desc;
						
						List<DragonFlowData> dragonFlowDataList = new List<DragonFlowData>();
						dragonFlowList.ListFlow =dragonFlowDataList;
						listDragonFlowList.Add(dragonFlowList);
						XmlNodeList dragonFlowDataNodeList = dragflow.SelectNodes("Flow");
						foreach(XmlNode dragflowDatanode in dragonFlowDataNodeList) {
							DragonFlowData dragonFlowData = new DragonFlowData();
							string postion = dragflowDatanode.Attributes.GetNamedItem("Postion").Value;
							string strID = dragflowDatanode.Attributes.GetNamedItem("ID").Value;
							// float.Parse uses the invariant culture, so FillTime is read with a
							// period as the decimal separator on every device.
							float fillTiem = float.Parse(dragflowDatanode.Attributes.GetNamedItem("FillTime").Value, CultureInfo.InvariantCulture);
							string bosspoint = dragflowDatanode.Attributes.GetNamedItem("bosspoint").Value;

							dragonFlowData.Position = postion;
							dragonFlowData.ID = strID;
							dragonFlowData.FillTime = fillTiem;
							dragonFlowData.Bosspoint = bosspoint;
							dragonFlowDataList.Add(dragonFlowData);

						}
					}
				}
			}
			Configed = true;
		}
	}


	public List<FightPlayInfo>GetDragonWaveInfo(int level,int wave,int index)
	{
		if (!Configed) {
			this.Config();
		}
		// The level and wave indexers throw KeyNotFoundException when either number is missing;
		// they do not return null or an empty list.
		DragonLevelData dragonLevelData = mDic[level];
		List<FightPlayInfo> listFightPlay = new List<FightPlayInfo>();
		DragonWaveData dragonWaveDate = dragonLevelData.DragonWaveDataDic[wave];

		List<DragonFlowList>  dragonFlowList = dragonWaveDate.FlowList;
		// Scans the FlowList entries in file order and uses only the first one whose No equals
		// index. If none matches, the returned list is empty. For example, with FlowLists numbered
		// 1, 2, 2 and index 2, only the first list numbered 2 contributes entries.
		for(int i = 0;i<dragonFlowList.Count;i++)
		{
			if( dragonFlowList[i].FlowIndex == index )
			{
				for(int j =0 ;j<dragonFlowList[i].ListFlow.Count;j++)
				{
					// One FightPlayInfo per Flow, copying position, ID, fill time and boss point
					// in file order.
					FightPlayInfo fightPlayInfo = new FightPlayInfo();
					fightPlayInfo.EnemyPostion = dragonFlowList[i].ListFlow[j].Position;
					fightPlayInfo.ID = dragonFlowList[i].ListFlow[j].ID;
					fightPlayInfo.FillTime=dragonFlowList[i].ListFlow[j].FillTime;
					fightPlayInfo.Bosspoint=dragonFlowList[i].ListFlow[j].Bosspoint;
					listFightPlay.Add(fightPlayInfo);
				}
				break;			
			}
		}
		return listFightPlay;
	}
	public DragonWaveData GetWaveData(int level,int wave)
	{
		if (!Configed) {
			this.Config();
		}
		DragonLevelData dragonLevelData = mDic[level];
		// Returns the stored wave object. Like GetDragonWaveInfo, it throws when the level or wave
		// number is absent.
		DragonWaveData dragonWaveDate = dragonLevelData.DragonWaveDataDic[wave];
		return dragonWaveDate;
	}
}

public class DragonLevelData 
{
	public int No;
	public Dictionary<int ,DragonWaveData> DragonWaveDataDic; 
}
public class DragonWaveData
{
	public int Wave;
	public int Type;
	public string Name = string.Empty;
	public int DropMoney;
	public List<DragonFlowList>  FlowList;
}

public class DragonFlowList
{
	public int FlowIndex =  1;
	public string BossNo = string.Empty;
	public string Desc = string.Empty;
	public List<DragonFlowData>  ListFlow;

}

public class DragonFlowData
{
	public float FillTime;
	public string Position = string.Empty;
	public string ID = string.Empty;
	public string Bosspoint = string.Empty;
}
