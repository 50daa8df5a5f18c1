/*
 * Sends start-fight requests and turns the server's reply into a loaded fight scene. RealSend
 * records the chosen stage and sends the hero ids. ServerStartFightResp either handles an error
 * code or builds the per-wave enemy table Enemyobj for the fight type and starts the fight XML
 * load: type 1 uses the stage XML, type 2 the server's enemy list, type 3 the dragon settings and
 * type 4 the arena XML. LoadFightXMLComplete then queues hero, enemy and skill assets in
 * FightPreloadManager, and PreloadComplete clears state and switches to "FightScenes". Infinite
 * fights also keep WaveEnemy counts of skipped enemies and WaveTime jump data, and arena fights
 * send ready and progress messages keyed by FightId.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 战斗代理类
/// </summary>
public class FightProxy : MonoBehaviour
{
    /* ----------------CarbonShow中sprite管理-------------*/
    public CarbonInfoShow CIS;//副本信息界面
    public SubCarbonUI SCU;//小关卡信息界面
    /* ---------------------------------------------------*/

    private Dictionary<int, List<FightPlayInfo>> Enemyobj = new Dictionary<int, List<FightPlayInfo>>();


    /* -----------------------无限关波数判断-----------------------------*/

    //当前跳转的波数
    private int mCurrentVerifyWave = 10000;
    //存在的波数
    public Dictionary<int, Dictionary<int, string>> WaveEnemy;
    //需要等待的时间(暂时没启用)
    private Dictionary<int, Dictionary<string, int>> WaveTime;
    //当前需要存储的波数
    private int mCurrentAddWave;
    /* --------------------------------------------*/

    private string m_QuestContent = string.Empty;
    private HeroFormation mHeroFormation = null;

    /// <summary>
    /// Set in Awake, so it is null until a FightProxy has awoken and then refers to the latest one.
    /// </summary>
    private static FightProxy _instance = null;
    internal static FightProxy Instance
    {
        get { return _instance; }
    }
    public HeroFormation HeroFormationUI
    {
        get { return mHeroFormation; }
        set { mHeroFormation = value; }
    }
    public string QuestContent
    {
        get
        {
            if (m_QuestContent.Length < 1)
                return string.Empty;
            return m_QuestContent;
        }
        set { m_QuestContent = value; }
    }
    private void Awake()
    {
        _instance = this;
        //Cache current wave enemy and the number of enemy
        WaveEnemy = new Dictionary<int, Dictionary<int, string>>();
        WaveTime = new Dictionary<int, Dictionary<string, int>>();
        // WaveEnemy and WaveTime are created before the handlers are registered because the
        // infinite-wave handlers write into them. ServerStartFightResp takes the start-fight
        // reply, ServerStartInfiniteFightResp takes further infinite waves, and
        // ServerArenaFightWaitResp flags the arena start.
        Client.NetMessageDispather.addEventListener(45058, ServerStartFightResp);
        Client.NetMessageDispather.addEventListener(45104, ServerStartInfiniteFightResp);

        //竞技场是不是开始战斗了
        Client.NetMessageDispather.addEventListener(45144, ServerArenaFightWaitResp);
    }

    private void ServerArenaFightWaitResp(int messageId, object args) 
    {
        Debug.LogError("接收消息，PVP开始战斗...");
        // The payload is not read; the arrival of the message alone sets the arena-start flag.
        TopHpInfoManager.Instance.mArenaStart = true;
    }

    #region --------------- 关卡判断(可以跳关的) -------------------
    /// <summary>
    /// 接收跳转判断
    /// </summary>
    /// <param name="wave">波数</param>
    /// <param name="time">等待时间(暂时用不到)</param>
    /// <returns>1：不能跳转；2：可以跳转</returns>
    public int GetJumpWave(int wave, int time)
    {
        return 1;
    }

    /// <summary>
    /// 跳关
    /// </summary>
    public void JumpWave()
    {
        // Every wave below the role's level is treated as skipped. For example, at level 4, waves
        // 1 to 3 are consumed: their non-zero enemy ids are counted and logged into WaveEnemy, and
        // each wave is removed from Enemyobj.
        int level = RoleDataService.Instance.M_RoleData.m_Level - 1;

        if (level >= 1)
        {
            Debug.LogError("跳过之前的关"+level);
            int count = 0;
            for (int i = 1; i <= level; i++)
            {
                // Every wave from 1 to level must be present in Enemyobj; a missing key throws
                // KeyNotFoundException.
                List<FightPlayInfo> fightList = Enemyobj[i];
                for (int j = 0; j < fightList.Count; j++)
                {
                    List<int> ids = fightList[j].IDS;
                    string bosspoint = fightList[j].Bosspoint;

                    for (int k = 0; k < ids.Count; k++)
                    {
                        if (ids[k] != 0)
                        {
                            count++;
                            // An empty Bosspoint means the group's enemies are logged as type 1;
                            // any other value logs them as type 2.
                            if (bosspoint == string.Empty)
                            {
                                AddWaveEnemy(i, ids[k], 1);
                            }
                            else
                            {
                                AddWaveEnemy(i, ids[k], 2);
                            }
                        }
                    }
                }

                Enemyobj.Remove(i);
            }
            // The counter receives the total number of non-zero ids skipped across all consumed
            // waves.
            FightEnemyCountManager._self.ChangeEnemyCount(count);
        }

        // This runs whether or not any wave was skipped. When fewer than 50 waves remain buffered,
        // more are requested, and the reply arrives in ServerStartInfiniteFightResp.
        if (Enemyobj.Count < 50)
            SendInfiniteEnemyReq();
    } 
    #endregion

    #region -------------------- 无限关协议 --------------------------------
    /// <summary>
    /// 服务器跳转验证返回
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="args"></param>
    private void ServerInfiniteFightWaveVerifyResp(int messageId, object args)
    {
        Debug.LogError("接收波数验证结果");
        InfiniteVerifyResp respData = (InfiniteVerifyResp)args;
        int result = respData.getResult();

        // On result 1 the verified wave's skipped-enemy record is dropped; any other result leaves
        // WaveEnemy unchanged.
        if (result == 1)
        {
            int wave = respData.getStep();
            if (WaveEnemy.ContainsKey(wave))
            {
                WaveEnemy.Remove(wave);
            }
        }
    }

    /// <summary>
    /// 加入敌人数据
    /// </summary>
    /// <param name="wave">波数</param>
    /// <param name="enemyId">敌人编号</param>
    /// <param name="enemyType">敌人类型：1、普通怪；2、boss</param>
    public void AddWaveEnemy(int wave, int enemyId, int enemyType)
    {
        // Each enemy id in a wave maps to a "type_count" string. The first sighting stores
        // enemyType_1. Later sightings keep the stored type and raise the count, whatever
        // enemyType is passed now. For example, "2_1" becomes "2_2".
        mCurrentAddWave = wave;
        if(!WaveEnemy.ContainsKey(wave))
        {
            WaveEnemy.Add(wave, new Dictionary<int, string>());
        }

        Dictionary<int, string> enemyDict = WaveEnemy[wave];
        if(enemyDict.ContainsKey(enemyId))
        {
            string enemyNum = enemyDict[enemyId];
            string[] enemyArr = enemyNum.Split('_');
            int type = int.Parse(enemyArr[0]);
            int num = int.Parse(enemyArr[1]);
            {
                num++;
                string enemyString = type + "_" + num;
                enemyDict[enemyId] = enemyString;
            }
        }
        else
        {
            enemyDict.Add(enemyId, enemyType + "_" + 1);
        }

       
    }

    /// <summary>
    /// 发送无限关敌人请求
    /// </summary>
    public void SendInfiniteEnemyReq()
    {
        Debug.LogError("无限关波数请求");
        // The request carries no body.
        NetUtils.Send(45097, true);
    }
    #endregion
    public void SetCISSCU(CarbonInfoShow _cis, SubCarbonUI _scu)
    {
        // These references let ServerStartFightResp close the stage panel or offer a spirit
        // purchase on errors; Clear sets them back to null.
        CIS = _cis;
        SCU = _scu;
    }
    public void Send(int carbonIndex, int subIndex, int fightType)
    {
        // Nothing is sent to the server here. The formation UI is opened only if one has been
        // registered, and nothing happens while HeroFormationUI is null.
        if (HeroFormationUI != null)
            HeroFormationUI.ShowHeroFormationByFightType(carbonIndex, subIndex, fightType);
    }
    /// <summary>
    /// 发送战斗请求
    /// </summary>
    /// <param name="carbonIndex">大关编号</param>
    /// <param name="subIndex">小关编号</param>
    /// <param name="fightType">战斗类型</param>
    public void RealSend(int carbonIndex, int subIndex, int fightType, string formation = "")
    {
        mHeroFormation = null;
        // The stage indices are stored because ServerStartFightResp reads clickCarbonIndex and
        // clickSubIndex back for type 1 fights.
        RoleDataService.Instance.clickCarbonIndex = carbonIndex;
        RoleDataService.Instance.clickSubIndex = subIndex;
        
        Debug.Log("发送开始战斗请求.."+45057);
        StartFightReq msg = new StartFightReq();
        msg.setFightType(fightType);
        msg.setSideRoleId(0);
        msg.setDuplicateNo(carbonIndex);
        msg.setStepNo(subIndex);
        
        string formationString = string.Empty;
        // The hero ids come from OutHeroInfoList, each followed by a comma. For example, ids 7 and
        // 9 give "7,9,".
        foreach (QueryHeroInfoRe re in Client.Instance().Data.OutHeroInfoList)
        {
            long Id = re.getHeroId();
            formationString += Id + ",";
        }
        msg.setFightHeroIds(formationString);
        NetUtils.Send(45057, msg, true);
        // The waiting prompt shown here is hidden at the top of ServerStartFightResp.
        PromptManager.Instance.ShowConnectToServer();
    }
    /// <summary>
    /// 捕获无限关服务器返回数据
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="args"></param>
    private void ServerStartInfiniteFightResp(int messageId, object args)
    {
        // This reply is acted on only while the last start-fight reply set type 2. A successful
        // reply's waves are handed to FightLoadXml through setEnemyobj, and InfiniteInfo also
        // records their jump times in WaveTime.
        if (FightType == 2)
        {
            Dictionary<int, List<FightPlayInfo>> dict = new Dictionary<int, List<FightPlayInfo>>();

            InfiniteEnemyResp resp = (InfiniteEnemyResp)args;
            int result = resp.getResult();
            List<object> enemyInfoList = resp.getEnemyInfoList();

            if (result == 1)
            {
                dict = InfiniteInfo(enemyInfoList);

                XMLManager.getInstance().FightLoadXml.setEnemyobj(dict);
            }
        }
    }

	/// <summary>
	/// 捕获服务器返回数据
	/// </summary>
	/// <param name="messageId"></param>
	/// <param name="args"></param>
    private void ServerStartFightResp(int messageId, object args)
    {
        // The prompt is hidden before the result is checked, so it closes on failure as well as on
        // success.
        PromptManager.Instance.HideConnectToServer();
        {
            Debug.Log("StartFightResp result");
            StartFightResp resp = (StartFightResp)args;
            int result = resp.getResult();
            int fightType = resp.getFightType();

            // FightId and FightType are stored before the result check, so even a failed reply
            // overwrites them.
            FightId = resp.getFightId();

            FightType = fightType;
            List<object> enemyInfoList = resp.getEnemyInfoList();

            Debug.Log("StartFightResp result is:" + result);
            if (result != 1)
            {
                // On any failure the loading screen is hidden, and each branch below handles its
                // code and returns before any fight data is built.
                SwitchLevel.Instance.HideLoading(true);

                if (result == 10008) //错位异常,重新登陆
                {
                    Client.Instance().SendAutoLoginMessage();
                    return;
                }
                else if ( result == 71033 ) //该关未解锁
                {
                    // For this code the stage info panel is closed first, if one was registered,
                    // and then the error is shown.
                    if (CIS != null)
                        CIS.Exit();
                    PromptManager.Instance.Error(result);
                    return;
                }
                else if ( result == 71036 ) //每日战斗次数已满
                {
                    if (CIS != null)
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-45-4"));
                    else
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-45-4"));
                    return;
                }
                else if (result == 71015) //精力不足
                {
                    // For this code a spirit purchase is offered through the registered CIS panel
                    // with SCU; without a panel only a text prompt is shown.
                    if (CIS != null)
                    {
                        CIS.ShowBuySpirit(SCU);
                    }
                    else
                    {
                        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("3-1-71015"));
                    }
                    
                    return;
                }
                else
                {
                    PromptManager.Instance.Error(result);
                    return;
                }
             }
			// From here on the result was 1, so the fight state is started from the reply.
			SwitchLevel.Instance.ShowLoading();
            FightGameState.Instance.BeginWithStartFightResp(resp);

            string mXmlFileName = string.Empty;
            // Both this class's table and FightLoadXml's table are emptied so the previous fight's
            // waves are not carried into this one.
            Enemyobj.Clear();

            XMLManager.getInstance().FightLoadXml.Enemyobj.Clear();
            //1为主线关卡
            //2为无尽关卡
            if (fightType == 1)
            {
                // The clicked sub-stage must exist in the carbon XML. With no match, subCarbon
                // stays null and the field access below throws NullReferenceException.
                List<SubCarbonData> list = XMLManager.getInstance().CarbonXmlClass.GetSubCarbon(RoleDataService.Instance.clickCarbonIndex.ToString());
				int num = list.Count;
                SubCarbonData subCarbon = null;
                for (int i = 0; i < num; i++)
                {
                    if (list[i].no == RoleDataService.Instance.clickSubIndex.ToString())
                    {
                        subCarbon = list[i];
                        break;
                    }
                }
                FightCancelType = subCarbon.cancelType;

                mXmlFileName = subCarbon.enemyXml;
                mFightBg = subCarbon.fightBg;
                mOrnament = subCarbon.ornament;

                // The completion callback is assigned before loadFightXml is called, so the
                // finished load reaches LoadFightXMLComplete.
                XMLManager.getInstance().FightLoadXml.LoadComplete = new RandomNameLoader.LoadXMLCompleteDelegate(LoadFightXMLComplete);
                XMLManager.getInstance().FightLoadXml.loadFightXml(mXmlFileName, fightType);
            }
            else if(fightType == 2)
            {
				
                if (WaveEnemy != null)
                {
                    // The skipped-enemy log starts empty for each new infinite run.
                    WaveEnemy.Clear();
                }
                mXmlFileName = string.Empty;
                mFightBg = "1001";
                mOrnament = string.Empty;
                // Infinite waves are built from the server's enemy list rather than from a stage
                // XML, so the file name stays empty.
                Enemyobj = InfiniteInfo(enemyInfoList);
                
                XMLManager.getInstance().FightLoadXml.LoadComplete = new RandomNameLoader.LoadXMLCompleteDelegate(LoadFightXMLComplete);
                XMLManager.getInstance().FightLoadXml.loadFightXml(mXmlFileName, fightType);
                XMLManager.getInstance().FightLoadXml.Enemyobj = Enemyobj;
            }
            else if(fightType == 3)
            {
                mXmlFileName = string.Empty;
                mFightBg = "2001";
                mOrnament = string.Empty;

                // The dragon table ignores the server list and is built from the dragon settings
                // stored in RoleDataService.
                Enemyobj = DragonFightInfo(enemyInfoList);

                XMLManager.getInstance().FightLoadXml.Enemyobj = Enemyobj;
                XMLManager.getInstance().FightLoadXml.LoadComplete = new RandomNameLoader.LoadXMLCompleteDelegate(LoadFightXMLComplete);
                XMLManager.getInstance().FightLoadXml.loadFightXml(mXmlFileName, fightType);
                
            }
			else if(fightType == 4)
			{
				mFightBg = "1001";
				mOrnament = string.Empty;
				
				// For the arena, the stage and flow number from the reply select the wave table,
				// and mXmlFileName keeps its empty value.
				int CompetitorServerId = resp.getServerId();
				
				int level = resp.getStage();
				int flowNo = resp.getFlowNo();
				IsRobot = resp.getIsRobot();
				// IsRobot 1 means the opponent is generated locally: a random gender of 0 or 1
				// (the int overload of Range excludes 2), a random name, the server name for -1,
				// and a robot time read from the XML by stage and robot number. Otherwise the
				// opponent's icon, name and server come from the reply.
				if(IsRobot == 1)
				{
					CompetitorIcon = string.Empty;
					int gender = UnityEngine.Random.Range(0, 2);
					CompetitorName = DataManager.Instance.GetRandomNameByGender(gender);
					
					CompetitorServer = GameConfig.Instance.GetServerName(-1);
					int RobotNo = resp.getRobotNo();
					RobotTime = XMLManager.Instance.RobotFightXmlClass.GetRobotTime(level, RobotNo);
				}
				else
				{
					CompetitorIcon = resp.getRolePic();
					CompetitorName = resp.getSideRoleName();
					CompetitorServer = GameConfig.Instance.GetServerName(CompetitorServerId);
					Debug.LogError(CompetitorServerId);
					Debug.LogError(CompetitorServer);
				}
				Enemyobj = ArenaFightInfo(level, flowNo);

				XMLManager.getInstance().FightLoadXml.Enemyobj = Enemyobj;
				XMLManager.getInstance().FightLoadXml.LoadComplete = new RandomNameLoader.LoadXMLCompleteDelegate(LoadFightXMLComplete);
				XMLManager.getInstance().FightLoadXml.loadFightXml(mXmlFileName, fightType);
			}
        }
    }

	public void SendArenaFightWait()
	{
		ReadyFightReq readyFightReq = new ReadyFightReq();
		// FightId comes from the last start-fight reply, so this must be called after
		// ServerStartFightResp has run.
		readyFightReq.setSpanFightId(FightId);
		readyFightReq.setUid(RoleDataService.Instance.M_RoleData.m_RoleUID);
		NetUtils.Send(45143, readyFightReq, false);
	}
	public void SendArenaFightPercent(string percent)
	{
		GymSheduleReq fightPercent = new GymSheduleReq();
		// The percent string is forwarded unchanged with the current FightId and role UID.
		fightPercent.setShedule(percent);
		fightPercent.setSpanFightId(FightId);
		fightPercent.setUid(RoleDataService.Instance.M_RoleData.m_RoleUID);
		Debug.LogError("发送竞技场进度:" + percent);
		NetUtils.Send(45139, fightPercent, false);
	}

	/// <summary>
	/// 加载战斗文件完成的回调
	/// </summary>
	void LoadFightXMLComplete()
	{
		//FightPreloadManager预加载器
		setFbRes();
		// setFbRes queues hero and enemy assets first, then the background is added, and the
		// callback is assigned before StartLoad so that PreloadComplete runs when loading ends.
		FightPreloadManager.Instance.LoadComplete = new FightPreloadManager.LoadCompleteDelegate(PreloadComplete);
		FightPreloadManager.Instance.AddBG(mFightBg, mOrnament);
		FightPreloadManager.Instance.StartLoad();
		
	}

    /// <summary>
    /// 无限关处理
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, List<FightPlayInfo>> InfiniteInfo(List<object> EnemyInfoList)
    {
        // Builds a table from wave number to enemy groups. Waves above 100 reuse the config of
        // waves 91 to 100 by their last digit: 105 maps to 95, 110 to 100 and 123 to 93, while
        // waves up to 100 are used as they are. The result is keyed by the real wave number, and
        // for a repeated wave only the first entry is kept.
        Dictionary<int, List<FightPlayInfo>> infiniteEnemyObj = new Dictionary<int, List<FightPlayInfo>>();

        int Number = EnemyInfoList.Count;
        for (int i = 0; i < Number; i++)
        {
            EnemyInfoRe tmpInfo = (EnemyInfoRe)(EnemyInfoList[i]);
            int Time = tmpInfo.getTime();//波数
            int LoopNum = tmpInfo.getLoopNum();
            int FlowNo = tmpInfo.getFlowListNo();

            int tmpTime = Time;

            if (Time > 100)
            {
                if (Time % 10 == 0)
                {
                    tmpTime = 100;
                }
                else
                {
                    tmpTime = 90 + Time % 10;
                }
            }

            List<FightPlayInfo> infiniteList = XMLManager.Instance.InfiniteFightXmlClass.GetInfiniteWaveInfo(tmpTime, FlowNo);
            InfiniteWaveData waveData = XMLManager.Instance.InfiniteFightXmlClass.GetWaveData(tmpTime);

            if (!infiniteEnemyObj.ContainsKey(Time))
            {
                infiniteEnemyObj.Add(Time, infiniteList);
            }

            //将波数数据缓存
            string[] jumpTime = waveData.JumpTime.Split(',');
            // Each JumpTime entry "a_b_c" is stored as key "a_b" with value c, so "1_2_30" becomes
            // "1_2" mapped to 30. Every entry needs at least three parts. WaveTime keeps a wave's
            // first record across calls, because it is not cleared here.
            if (!WaveTime.ContainsKey(Time))
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                for (int j = 0; j < jumpTime.Length; j++)
                {
                    string[] jTime = jumpTime[j].Split('_');
                    dict[jTime[0] + "_" + jTime[1]] = int.Parse(jTime[2]);
                }

                WaveTime.Add(Time, dict);
            }
        }

        return infiniteEnemyObj;
    }
	/// <summary>
	/// 巨龙挑战处理
	/// </summary>
	/// <param name="EnemyInfoList"></param>
	/// <returns></returns>
	private Dictionary<int , List<FightPlayInfo>> DragonFightInfo(List<object> EnemyInfoList){
		Dictionary<int , List<FightPlayInfo>> infiniteEnemyObj = new Dictionary<int , List<FightPlayInfo>>();

        Debug.LogError(RoleDataService.Instance.DragonFlowIndex);
        // There is always exactly one wave, with key 1. It is chosen by dragon level, DragonIndex
        // + 1 and flow index, and the server's enemy list is not used.
        List<FightPlayInfo> infiniteList = XMLManager.Instance.DragonFightXmlClass.GetDragonWaveInfo(RoleDataService.Instance.DragonLevel, RoleDataService.Instance.DragonIndex+1, RoleDataService.Instance.DragonFlowIndex);

        infiniteEnemyObj.Add(1, infiniteList);

		return infiniteEnemyObj;
	}
	/// <summary>
	/// 竞技场战斗处理
	/// </summary>
	/// <param name="levelNo"></param>
	/// <param name="flowNo"></param>
	/// <returns></returns>
	private Dictionary<int, List<FightPlayInfo>> ArenaFightInfo(int levelNo, int flowNo)
	{
        Debug.LogError(levelNo + "_" + flowNo);
		// The whole arena table, waves included, comes from the arena XML for this stage and flow
		// number.
		Dictionary<int, List<FightPlayInfo>> infiniteEnemyObj = XMLManager.Instance.ArenaFightXmlClass.GetArenaWaveInfo(levelNo, flowNo);
		return infiniteEnemyObj;
	}
    #region --------------FightLoad.cs---------预读取资源-------
    /// <summary>
    /// 无限关,巨龙挑战预加载
    /// </summary>
    private void InfiniteEnemyLoad()
    {
        // This reads FightLoadXml's table rather than this class's Enemyobj, so it must run after
        // ServerStartFightResp has filled it.
        Dictionary<int, List<FightPlayInfo>> xmlObj = XMLManager.getInstance().FightLoadXml.Enemyobj;

        Debug.LogError(xmlObj.Count);

        foreach (int key in xmlObj.Keys)
        {
            List<FightPlayInfo> infiniteList = xmlObj[key];//波数数据

            for (int i = 0; i < infiniteList.Count; i++)
            {
                FightPlayInfo tmpInfo = infiniteList[i];
                //殴打数值为null的情况
                if(tmpInfo.IDS == null)
                {
                    Debug.Log(tmpInfo.ToString() + "数据异常!");
                    continue;
                }
                for (int j = 0; j < tmpInfo.IDS.Count; j++)
                {
                    // A zero id marks an empty slot and queues nothing.
                    if (tmpInfo.IDS[j] == 0)
                    {
                        continue;
                    }

                    string module = string.Empty;
                    string hitName = string.Empty;
                    string hitSound1 = string.Empty;
                    string hitSound2 = string.Empty;

                    EnemyInfo tmpEnemyInfo = XMLManager.getInstance().EnemyItemXmlClass.GetText(tmpInfo.IDS[j].ToString());

                    module = tmpEnemyInfo.Module;

                    HitEffectInfo hitEffectInfo = XMLManager.getInstance().HitEffectXmlClass.GetText(tmpEnemyInfo.skillname);

                    FightPreloadManager.Instance.AddLoadList(module);

                    // When an enemy's skill has no hit-effect entry, a prompt names the enemy id
                    // and skill, and none of that enemy's effect or skill assets are queued.
                    if (hitEffectInfo == null)
                    {
                        PromptManager.Instance.ShowText("hiteffect.xml" + tmpInfo.IDS[j] + "的skillname" + tmpEnemyInfo.skillname);
                    }
                    else
                    {
                        hitName = hitEffectInfo.effect;
                        hitSound1 = hitEffectInfo.sound;
                        hitSound2 = hitEffectInfo.sound1;

                        if (hitEffectInfo.name != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(hitEffectInfo.name);
                        }
                        if (hitName != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(hitName);
                        }
                        if (hitSound1 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(hitSound1);
                        }
                        if (hitSound2 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(hitSound2);
                        }

                        EnemySkillData EnemySkillString = XMLManager.getInstance().EnemyInitiativeClass.GetText(tmpEnemyInfo.InitiativeSkill);

                        // A missing initiative skill moves on to the next enemy id, after that
                        // enemy's hit assets have already been queued.
                        if (EnemySkillString == null) continue;
                        string String0 = EnemySkillString.Effect;
                        if (String0 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(String0);
                        }
                        string String1 = EnemySkillString.Effect1;
                        if (String1 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(String1);
                        }
                        string String2 = EnemySkillString.Effect2;
                        if (String2 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(String2);
                        }
                        string String3 = EnemySkillString.Effect3;
                        if (String3 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(String3);
                        }
                        string SoundString0 = EnemySkillString.Sound;
                        if (SoundString0 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(SoundString0);
                        }
                        string SoundString1 = EnemySkillString.Sound1;
                        if (SoundString1 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(SoundString1);
                        }
                        string SoundString2 = EnemySkillString.Sound2;
                        if (SoundString2 != string.Empty)
                        {
                            FightPreloadManager.Instance.AddLoadList(SoundString2);
                        }
                    }
                }
            }
        }
        // The enemy maximum is published only for the infinite and dragon fight types of FSPParam.
        if (FightType == (int)FSPParam.FightType.InfiniteFight || FightType == (int)FSPParam.FightType.DragonFight)
        {
            EnemyNumLogic.setMax = XMLManager.getInstance().FightLoadXml.EnemyNumber.ToString();
        }
    }
    private void setFbRes()
    {

        int i = 0;
        QueryHeroInfoRe heroInfoRe = new QueryHeroInfoRe();

        // During the first-fight guide, the hero list is replaced by four heroes from the
        // "UserGuideFormationInfo" setting. The setting is split on ',' and ';' into 8 numbers,
        // where pair i is the hero number at index 2i and the level at index 2i+1, and each hero
        // gets the made-up id 1000000 + i.
        if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
        {
            SettingsData item;
            XMLManager.Instance.SettingsXmlClass.SettingsDict.TryGetValue("UserGuideFormationInfo", out item);
            if (item == null)
            {
                // If the setting is missing or does not give exactly 8 parts, the method returns
                // before anything is queued or any balls are set.
                return;
            }
            string v = item.Value;
            string [] arrList = v.Split( new char[]{',',';'});
            if (arrList.Length != 8)
            {
                return;
            }
            List< QueryHeroInfoRe > list = Client.Instance().Data.OutHeroInfoList;
            list.Clear();
            for (i = 0; i < 4; i++)
            {
                heroInfoRe = new QueryHeroInfoRe();
                heroInfoRe.setHeroNo(int.Parse(arrList[i * 2]));
                heroInfoRe.setHeroLevel(int.Parse(arrList[i * 2 + 1]));
				heroInfoRe.setHeroId(1000000 + i);
                heroInfoRe.setEquips(",,");
                heroInfoRe.setPower(1500);
                HeroItemData heroItem = null;
                XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(heroInfoRe.getHeroNo().ToString(), out heroItem);
                // Each guide hero number must exist in HeroDict; otherwise heroItem stays null and
                // this line throws.
                heroInfoRe.setSoldierNo(heroItem.SoldierType);
                list.Add(heroInfoRe);
            }

        }

        int HeroInfoNumber = Client.Instance().Data.OutHeroInfoList.Count;

        EnemyInfo enemyInfo = new EnemyInfo();
        HitEffectInfo hitEffectInfo = new HitEffectInfo();

        // Enemy assets are queued here only for fight types 1 and 3.
        if (FightType == 1 || FightType == 3)
        {
            InfiniteEnemyLoad();
        }

        List<int> soldierNoList = new List<int>();
        i = 0;
        for (; i < HeroInfoNumber; i++)
        {
            heroInfoRe = Client.Instance().Data.OutHeroInfoList[i];//queryhero
            int soldierNo = heroInfoRe.getSoldierNo();
            int heroNo = heroInfoRe.getHeroNo();

            int heroLevel = GetLevel(heroInfoRe.getSoldierNo());

            // The soldiers are listed in OutHeroInfoList order, and the indices in randomBall
            // below refer to positions in this list.
            soldierNoList.Add(soldierNo);

            TroopConfigItemData troopConfigInfo = XMLManager.getInstance().TroopConfigXmlClass.getTroopConfig(soldierNo.ToString());

			string module = troopConfigInfo.Module;
            string skillname = troopConfigInfo.SkillName;

            hitEffectInfo = XMLManager.getInstance().HitEffectXmlClass.GetText(skillname);
            string effect = hitEffectInfo.effect;

            // Soldier type 12 adds four fixed skill and sound bundles on top of its configured
            // assets.
            if (CommonHelper.Instance.GetSoldierTypeByNo(soldierNo) == 12)
            {
                FightPreloadManager.Instance.AddLoadList("AssetBundle/Fight/HeroSkill/" + "HeroSkill_1002_1");
                FightPreloadManager.Instance.AddLoadList("AssetBundle/Fight/HeroSkill/" + "HeroSkill_1002_2");
                FightPreloadManager.Instance.AddLoadList("AssetBundle/Fight/SkillSound/" + "HeroSkill_1002_1");
                FightPreloadManager.Instance.AddLoadList("AssetBundle/Fight/SkillSound/" + "HeroSkill_1002_2");
            }

            string hitSound1 = hitEffectInfo.sound;
            string hitSound2 = hitEffectInfo.sound1;

            FightPreloadManager.Instance.AddLoadList(module);

            if (hitEffectInfo.name != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(hitEffectInfo.name);
            }
            if (effect != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(effect);
            }
            if (hitSound1 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(hitSound1);
            }
            if (hitSound2 != string.Empty)
            {
                string[] tmp = hitSound2.Split(';');

                FightPreloadManager.Instance.AddLoadList(hitSound2);
            }
            
            //取英雄技能数据
            /* 
             * 预读技能果然不是好办法!
             * 要根本解决技能内存问题应该按照等级取数据
             * 可以去掉预读技能
            */
            HeroItemData heroString = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(heroNo.ToString());
            // The show and trigger skill numbers are joined with a comma and split again, so
            // either field may itself hold several comma-separated numbers, and each one is looked
            // up.
            string skillString = heroString.showSkillNo + "," + heroString.TriggerSkillNo;
            string[] heroSkill = skillString.Split(',');
            getHeroSkillRes(heroSkill);
        }

        // Each number in randomBall is a position in soldierNoList. For example, [[0,1],[2]] with
        // soldiers [11,12,13] gives balls 11, 12 and 13 in that order. A position at or beyond the
        // hero count throws ArgumentOutOfRangeException.
        List<List<int>> randomBall = XMLManager.Instance.InitBallXmlClass.GetRandomBall();
        List<FightBallRe> ballInfoList = new List<FightBallRe>();
        i = 0;
        for (; i < randomBall.Count; i++)
        {
            for (int j = 0; j < randomBall[i].Count; j++)
            {
                FightBallRe fightBallRe = new FightBallRe();
                fightBallRe.setSoldierType(soldierNoList[randomBall[i][j]]);
                ballInfoList.Add(fightBallRe);
            }
        }
		
        FightGameState.Instance.SetCurrentFightBallReList(ballInfoList, soldierNoList);
    }

    private void getHeroSkillRes(string[] heroSkill)
    {
        int skillCount = heroSkill.Length;
        string skillNo = string.Empty;
        for (int index = 0; index < skillCount;index++ )
        {
            skillNo = heroSkill[index];
            HeroSkillData data = XMLManager.getInstance().HeroSkillXmlClass.GetHeroSkill(skillNo);
            // Skill numbers with no entry, including empty pieces from the split, are skipped; for
            // the rest, each non-empty path and sound is queued.
            if (data == null) continue;
            string path1 = data.Path1;
            string path2 = data.Path2;
            string path3 = data.Path3;
            string buffPath = data.BuffPath;
            string sound1 = data.Sound1;
            string sound2 = data.Sound2;
            if (path1 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(path1);
            }

            if (path2 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(path2);
            }

            if (path3 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(path3);
            }

            if (buffPath != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(buffPath);
            }
            if (sound1 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(sound1);
            }
            if (sound2 != string.Empty)
            {
                FightPreloadManager.Instance.AddLoadList(sound2);
            }
        }
    }

    #endregion
    public int GetLevel(int value)
    {
        // A linear search by soldier number returns the level of the first match, or 0 when the
        // soldier is not in SoldierReList.
        int SoldLeveLNumber = Client.Instance().Data.SoldierReList.Count;
        int i = 0;
        for (i = 0; i < SoldLeveLNumber; i++)
        {
            QuerySoldierRe soldierLevelInfo = Client.Instance().Data.SoldierReList[i];
            if (value == soldierLevelInfo.getNo())
            {
                return soldierLevelInfo.getLevel();
            }
        }
        return 0;
		
    }
    //预加载完毕
    private void PreloadComplete()
    {
        // The sub-stage preload data and this proxy's UI references and wave log are released
        // before the scene switch.
        SubCarbonPreloadManager.Instance.Clear();
        Clear();
        //加载下一场景
        SwitchLevel.Instance.Switch("FightScenes");
    }
    
    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        CIS = null;
        SCU = null;
        // WaveEnemy is created in Awake, so this call relies on Awake having run.
        WaveEnemy.Clear();
    }

    public string CompetitorServer = "服务器名";
    public string CompetitorName = string.Empty;
    public string CompetitorIcon = string.Empty;
    /// <summary>
    /// For type 1 fights this is copied from the sub-stage's cancelType.
    /// </summary>
    public int FightCancelType = 1;
    public int DragonFightFlow = 1;
    /// <summary>
    /// This is overwritten by every start-fight reply and read by the infinite-wave handler and by
    /// the preload steps.
    /// </summary>
    public int FightType = 1;
    /// <summary>
    /// 1 means the arena opponent is generated locally rather than read from the reply.
    /// </summary>
    public int IsRobot = 1;
    public string RobotTime = string.Empty;

    /// <summary>
    /// Filled from each start-fight reply and sent with the arena ready and progress messages.
    /// </summary>
    private string FightId = string.Empty;
    /// <summary>
    /// The background id is "1001" for types 2 and 4, "2001" for type 3, and comes from the stage
    /// XML for type 1.
    /// </summary>
    public string mFightBg = string.Empty;
	string mOrnament = string.Empty;
}
