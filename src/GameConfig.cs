/*
 * Keeps client settings on a persistent Unity object, most of them public string fields with empty
 * or literal defaults, plus a runtime server list keyed by an int index. Awake must run first: it
 * publishes the object through the static Instance, keeps it across scene loads and creates the
 * server dictionary that every server-list method reads. AddServerList, ClearServerList and
 * GetServerList fill, reset and expose that dictionary, and GetServerName searches it either by a
 * random index or by ServerInfo.id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;


/// <summary>
/// Plain record for one entry of the server list; index matches the key it is stored under only if
/// the caller passes the same value to AddServerList.
/// </summary>
public class ServerInfo
{
    public string ip;
    public int port;
    public int id;        //1 - 20? 当 ID 玩家自己选的时候
    public string name;
    public string region;
    public int state;      //0 - 停服，1-正常，2-拥挤，3-维护
    public string stateName;
    public int index;     //list index
}

public class GameConfig : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs, so calling AddServerList or GetServerName earlier throws a
    /// NullReferenceException.
    /// </summary>
    private Dictionary<int, ServerInfo> mServerDic;

	public bool DebugMode = false;
    //是否更新动作资源
    public bool ActionResourceUpdata = false;

	//Server Info
	public string GAME_SERVER_NAME = "GameServer";
	public string GAME_SERVER_IP = string.Empty;
	public string GAME_SERVER_NAME_VS = "竞技场服务器名字";
	public int GAME_SERVER_PORT = 8080;
	
	public string VersionUrl = string.Empty;
	
    //Client Version
    public string ClientVersion = "1.0.1";
	
	/// <summary>
	/// 客户端文字提示
	/// </summary>
	public string Net_Connect_Fail_CN  ="没有网络,再好的游戏也出不来啊";
    public string Net_Connect_Fail_EN = "Network connection failure,Click to ReConnect";
	public string CheckResource_CN  ="正在检查游戏资源";
    public string CheckResource_EN = "Checking Resource";
	public string MoveSource_CN  ="这个过程不会占用流量:";

    public string AbsPath = string.Empty;
    public string CustomInfo = string.Empty;
    public string Register_Server_Url = string.Empty;
    public string IOS_Client_Install = string.Empty;
    public string Android_Client_Install = string.Empty;
    public string Client_Resource_Update = string.Empty;
    public string PublishUrl_CN = string.Empty;
    public string SystemTest_Url = string.Empty;
    public bool SystemTestActive = true;
    public string DataCollection_Url = string.Empty;
    public bool DataCollectionActive = true;

    public string Notice_Server_Ip = string.Empty;
    public string Notice_Server_Port = string.Empty;
	
	public string ServerUrl_CN = string.Empty;

	//Platform
	public string ServerUrl = string.Empty;
	public string[] FirstLan = new string[0];
	public string gameId = "0";
	public string serverId = "0";
	public string seed = string.Empty;
	public string accessId = string.Empty;
	public string accessPwd = string.Empty;
	public string accessType = string.Empty;
	public string channelId = string.Empty;
	public string channelAdId = string.Empty;
	public string partnerId = string.Empty;
	public string adUrl = string.Empty;
    public bool   bChargeDebug = true;
    public string strBackurl = string.Empty;
    public string strFonturl = string.Empty;
    public string AppStoreURL = string.Empty;
	public string goldURL = string.Empty;
	
	 //Snail 参数
    public string snailAppId = string.Empty;
    public string snailAppKey = string.Empty;

	public string rechargePlatform = "snail";
	
	/// <summary>
	/// ShareSDK 账号相关
	/// </summary>
	public string mShareSDKKey = string.Empty;
	//微信
	public string mWeChatKey = string.Empty;
	//新浪微博
	public string mSinaWeiboKey = string.Empty;
	public string mSinaWeiboSecret = string.Empty;
	public string mSinaWeiboUri = string.Empty;
	
	public string mTencentWeiboKey = string.Empty;
	public string mTencentWeiboSecret = string.Empty;
	public string mTencentWeiboUri = string.Empty;

    private Dictionary<string, SettingsData> m_SettingsDictionary = new Dictionary<string, SettingsData>();

    //官方网站
    public string officialURL = "http://www.game-portal.example/main.html"; 

    /// <summary>
    /// 开放平台 Id
    /// </summary>
    public string mOpenExchange = string.Empty;

    private string mPackageName = string.Empty;

    public string PackageName
    {
        get { return mPackageName; }
        set { mPackageName = value; }
    }

    private Int32 _deviceLevel = 2;
    public Int32 DeviceLevel
    {
        get { return _deviceLevel; }
        set { _deviceLevel = value; }
    }

    /// <summary>
    /// Set by Awake and null before that; if two GameConfig objects wake, the later one replaces
    /// the first here.
    /// </summary>
    private static GameConfig _instance = null;
    internal static GameConfig Instance
    {
        get { return _instance; }
    }
    
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
        mServerDic = new Dictionary<int, ServerInfo>();
    }    
    
    /// <summary>
    /// The first ServerInfo stored for an index wins; a later call with the same index is ignored
    /// without error.
    /// </summary>
    public void AddServerList(int index, ServerInfo si)
    {
        if (!mServerDic.ContainsKey(index))
        {
            mServerDic.Add(index, si);
        }
    }

    /// <summary>
    /// Replaces the dictionary instead of clearing it, so a dictionary obtained earlier from
    /// GetServerList still holds the old servers.
    /// </summary>
    public void ClearServerList()
    {
        mServerDic = new Dictionary<int, ServerInfo>();
    }

    /// <summary>
    /// Returns the live dictionary, so changes the caller makes show up in GetServerName.
    /// </summary>
    public Dictionary<int, ServerInfo> GetServerList()
    {
        return mServerDic;
    }

    /// <summary>
    /// serverId 为空的时候 返回 随机的Server名
    /// </summary>
    /// <param name="serverId"></param>
    /// <returns></returns>
    public string GetServerName(int serverId = -1)
    {
        string serverName = string.Empty;
        if (serverId == -1)
        {
            // Range with ints excludes the upper bound, so with 3 servers the pick is 0, 1 or 2;
            // that only finds an entry when keys run from 0 upward, so keys 1, 2, 3 give an empty
            // name a third of the time, and an empty list gives Range(0, 0) = 0 and an empty name.
            int index = UnityEngine.Random.Range(0, this.mServerDic.Count);
            if (this.mServerDic.ContainsKey(index))
            {
                ServerInfo si = this.mServerDic[index];
                serverName = si.name;
            }
        }
        else
        {
            // Linear scan in dictionary order that takes the first server whose id matches; if
            // none matches the result stays empty.
            foreach (var key in this.mServerDic.Keys)
            {
                ServerInfo si = this.mServerDic[key];
                if (si.id == serverId)
                {
                    serverName = si.name;
                    break;
                }
            }
        }

        return serverName;
    }

    /// <summary>
    /// Exposes the settings dictionary created at field initialization and never reassigned, so
    /// unlike mServerDic it is available before Awake.
    /// </summary>
    public Dictionary<string, SettingsData> SettingsDict
    {
        get { return m_SettingsDictionary; }
    }
}
