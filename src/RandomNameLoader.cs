/*
 * Loads a fight's wave configuration and tells a caller when it is ready. For fightType 1 with a
 * non-empty url, loadFightXml asks for the FightXML module, and its callback parses the XML file
 * named by _url into per-wave enemy lists and wave types. For types 2 to 4 it fires LoadComplete
 * at once. Each path that fires LoadComplete clears it straight after, so the callback runs at
 * most once per assignment.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
public class RandomNameLoader {

	// 回调函数，战斗配置加载完成之后被调用
	public delegate void LoadXMLCompleteDelegate();
	/// <summary>
	/// Assign this before calling loadFightXml. Because it is nulled after firing, a second load
	/// needs it assigned again.
	/// </summary>
	public LoadXMLCompleteDelegate LoadComplete;

	string urlString="Config/";
	private Dictionary<int,List<FightPlayInfo>> _Enemyobj=new Dictionary<int, List<FightPlayInfo>>();   //存储怪物信息 一个wave波次的xml数据集合
    private Dictionary<string, List<FightPlayInfo>> _SpecailEnemyobj = new Dictionary<string, List<FightPlayInfo>>();   //特殊怪物信息 会反复出现

    private string _url=string.Empty;

    public Dictionary<string, int> _LoopPro = new Dictionary<string, int>();   //段位循环，名字和数量
    public Dictionary<string,List<FightPlayInfo>> _LoopDic = new Dictionary<string, List<FightPlayInfo>>();

    private List<string> _enemyID = new List<string>();
    public List<string> ListNo = new List<string>();

    /// <summary>
    /// Resets the per-load state and then branches on fightType. Any other fightType value does
    /// nothing and never fires LoadComplete.
    /// </summary>
    public void loadFightXml(string url, int fightType)
    {
		// mWaveDic is cleared but _Enemyobj is not, so waves added by setEnemyobj or by an earlier
		// load are still held.
		mWaveDic.Clear ();
		ListNo.Clear ();
        LoopCount = 0;
        LoopNum = 0;
        _LoopDic.Clear();
        _LoopPro.Clear();
        _SpecailEnemyobj.Clear();
        _enemyID.Clear();
        if (fightType == 1)
        {
            // With fightType 1, an empty url stops here, so no load starts and LoadComplete is not
            // called.
            if (url!=string.Empty)
            {
                _url = url;
                // _url is stored first because LoadXMLConfigComplete reads it once the module has
                // loaded.
                DownloadManager.Instance.LoadMoudleAsset("FightXML", new LoadCallBack(LoadXMLConfigComplete), new object[0]);
            }
        }
        else if (fightType == 2)
        {
            // This sets the counter maximum text to "--" rather than to a number taken from a
            // file.
            EnemyNumLogic.setMax = "--";
            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
            return;
        }
        else if(fightType ==3)
        {
            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
            return;
        }
        else if (fightType == 4)
        {
            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
        }
    }

    /// <summary>
    /// When true, waves are still parsed and counted in LoopNum but are not stored.
    /// </summary>
    public bool _loopFB=false;
    public int LoopCount=0;
    public int LoopNum=0;

    /// <summary>
    /// Maps each wave number to the integer in that wave's Type attribute.
    /// </summary>
    public Dictionary<int, int> mWaveDic = new Dictionary<int, int>();
	/// <summary>
	/// 读取战斗配置 按波次保存怪物信息
	/// </summary>
	/// <param name="args">Args.</param>
	private void LoadXMLConfigComplete(params object[] args)
	{
		// _url is used both as the config resource name and as the XPath to the root element. For
		// example, "Fight_1" expects a root element named <Fight_1>.
		TextAsset obj = ResourcesManager.Instance.LoadConfigXML (_url);
        XmlDocument doc=new XmlDocument();
        doc.LoadXml(obj.text);
        if (doc != null)
		{
            XmlNode node=doc.SelectSingleNode(_url);
            XmlElement nodeEle = (XmlElement)node;
            // The root's Count attribute is passed on as text; a missing attribute gives an empty
            // string.
            string count = nodeEle.GetAttribute("Count");
            EnemyNumLogic.setMax = count;

            XmlNodeList waveNode = node.ChildNodes;
            // Children of the root that are not elements, such as comments, are skipped.
            foreach (XmlNode nodeWave in waveNode)
            {
                if (!(nodeWave is XmlElement)) continue;
                LoopNum++;
                XmlElement childNodeEle = nodeWave as XmlElement;
                // The wave number is the part after the first underscore, so "wave_3" gives "3". A
                // No value without an underscore throws here.
                string no = childNodeEle.GetAttribute("No").Split('_')[1];
                string type = System.Convert.ToString(childNodeEle.GetAttribute("Type"));


                List<FightPlayInfo> infolist = new List<FightPlayInfo>();

                XmlNodeList itemlist = nodeWave.ChildNodes;
                // A wave with no child entries still gets an empty list.
                if (waveNode != null && itemlist.Count > 0)
                {
                    foreach (XmlNode item in itemlist)
                    {
                        if (!(item is XmlElement)) continue;
                        XmlElement itemEle = (XmlElement)item;
						string enemyPoint=itemEle.GetAttribute("Postion");//读取出来的怪物的位置
                        string id=itemEle.GetAttribute("ID");//怪物的ID
                        string bosspoint=itemEle.GetAttribute("bosspoint");//决定是否是boss
                        // A missing or empty FillTime throws a FormatException. The invariant
                        // culture keeps '.' as the decimal separator.
                        float filltime = System.Convert.ToSingle(itemEle.GetAttribute("FillTime"), CultureInfo.InvariantCulture);//补怪时间
    
                        FightPlayInfo info = new FightPlayInfo();
						info.EnemyPostion=enemyPoint;
                        info.ID = id;
                        info.Bosspoint = bosspoint;
                        info.FillTime = filltime;
                        infolist.Add(info);
                    }


                }
                if (!_loopFB)
                {
                    // A wave number that is already held, whether from this file, an earlier load
                    // or setEnemyobj, makes Add throw.
                    _Enemyobj.Add(int.Parse(no), infolist);
                    mWaveDic.Add(int.Parse(no), int.Parse(type));
                }
            }
		}
		if (LoadComplete != null)
		{
            LoadComplete();
            LoadComplete = null;
		}
		
	}


    public Dictionary<int, List<FightPlayInfo>> Enemyobj
    {
        get { return _Enemyobj; }
        set { _Enemyobj = value; }
    }

    /// <summary>
    /// 添加数据到_enemyobj
    /// </summary>
    /// <param name="info"></param>外部传进来的数据集合
    public void setEnemyobj(Dictionary<int, List<FightPlayInfo>> info)
    {
        // Only wave numbers not yet held are added; an existing wave keeps its current list.
        foreach (int value in info.Keys)
        {
            List<FightPlayInfo> item = info[value];
            if (!Enemyobj.ContainsKey(value))
            {
                Enemyobj.Add(value, item);
            }
        }
    }


    /// <summary>
    /// Enemies in the held waves, every non-zero id: the kill counter's maximum in endless and
    /// dragon fights. Entries without ids are skipped, as the preload skips them.
    /// </summary>
    public int EnemyNumber
    {
        get
        {
            int n = 0;
            foreach (List<FightPlayInfo> wave in _Enemyobj.Values)
                foreach (FightPlayInfo info in wave)
                    if (info.IDS != null) n += info.IDS.FindAll(id => id != 0).Count;
            return n;
        }
    }

    public Dictionary<string, List<FightPlayInfo>> SpecailEnemyobj
    {
        get { return _SpecailEnemyobj; }
    }

    /// <summary>
    /// 获取指定波次的怪物信息
    /// </summary>
    /// <returns>The enermy.</returns>
    /// <param name="value">Value.</param>
    public List<FightPlayInfo> GetEnemy(int value)
    {
        // Returns the held list itself, so changes to it change the stored wave. An unknown wave
        // number gives null.
        if (_Enemyobj.ContainsKey(value))
        {
            return _Enemyobj[value];
        }
        return null;
    }

    public List<string> enemyID
    {
        get
        {
            return _enemyID;
        }
    }

}
