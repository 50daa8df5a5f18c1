/*
 * Wraps a single Android Java helper class behind a lazily created singleton. Each method forwards
 * its arguments in order to a static Java method through AndroidJavaClass.CallStatic, returning
 * the Java result where one is declared. Several methods log a line first. The C# side keeps no
 * other state and enforces no order among the data-collection calls.
 */
using UnityEngine;

public class PandaUtils
{
	/// <summary>
	/// Created once in the constructor and reused for every call.
	/// </summary>
	AndroidJavaClass jc;

	/// <summary>
	/// AndroidJavaClass needs the Android runtime, so the first access to Instance belongs in an
	/// Android build.
	/// </summary>
	private PandaUtils ()
	{
		jc = new AndroidJavaClass ("com.dorlemex.puzzleheroes.utils.PandaUtils");
	}

	private static PandaUtils _instance = null;

	public static PandaUtils Instance {
		get {
			if(_instance==null){
				_instance = new PandaUtils();		
			}
			return _instance;		
		}	
	}

	/// <summary>
	/// 获取MAC地址.
	/// </summary>
	public string GetMacAddress ()
	{
		// The generic argument must match the Java method's return type for CallStatic to read the
		// result.
		return jc.CallStatic <string> ("getAndroidMacAddress");
	}

	/// <summary>
	/// 强制更新.
	/// </summary>
	public void CheckUpdate (string url)
	{
		Debug.Log ("Android - 强制更新");
		// The url is forwarded as is; the C# side does not check it.
		jc.CallStatic ("checkUpdateForUrl", url);
	}

	/// <summary>
	/// 获取运营商信息 
	/// </summary>
	public string GetCurrentProviderName ()
	{
		return jc.CallStatic <string> ("getProviderName");
	}

	/// <summary>
	/// 获取 手机联网状态 
	/// </summary>
	public string GetCurrentNetworkState ()
	{
		return jc.CallStatic <string> ("getDeviceNetworkInfo");
	}

	/// <summary>
	/// 上传移动性能相关数据
	/// </summary>
	public void postPerformenceInfo (string url, string projectName, string fps)
	{
		Debug.Log ("上传性能相关信息");
		// fps arrives as a string and is passed through unconverted.
		jc.CallStatic ("postMobile2", url, projectName, fps);
	}

	/// <summary>
	/// 初始化采集数据参数.
	/// </summary>
	public void DataCollectingInit (int gameId, int serverId, string serverIp, string account, 
									string roleName, string channelId, string url, string myFenBianLv)
	{
		Debug.Log ("数据采集初始化");
		// Arguments are passed by position, so their order here must match the Java method's
		// parameter list.
		jc.CallStatic ("dataCollectInit", gameId, serverId, serverIp, account, roleName, channelId, url, myFenBianLv);
	}

	/// <summary>
	/// 开始采集数据
	/// </summary>
	public void StartDataCollecting ()
	{
		Debug.Log ("游戏开始，采集数据");
		jc.CallStatic ("gameStart");
	}

	/// <summary>
	/// 首次登陆游戏数据采集
	/// </summary>
	public void FirstLoginDataCollecting (bool isSuccess, int time)
	{
		Debug.Log ("首次登陆数据采集");
		jc.CallStatic ("firstLoginGame", isSuccess, time);
	}

	/// <summary>
	/// 创建角色数据采集.
	/// </summary>
	public void CreateRoleDataCollecting (int time)
	{
		Debug.Log ("采集创建角色数据");
		jc.CallStatic ("createRole", time);
	}

	/// <summary>
	/// 登陆游戏采集数据.
	/// </summary>
	public void LoginAgainDataCollecting (bool isSuccess)
	{
		Debug.Log ("采集玩家登陆数据");
		jc.CallStatic ("loginGame", isSuccess);
	}

	/// <summary>
	/// APP 激活
	/// </summary>
	public void SwitchActivationDataCollecting ()
	{
		Debug.Log ("游戏切回至前台");
		jc.CallStatic ("gameActivation");
	}

	/// <summary>
	/// 加载游戏资源采集
	/// </summary>
	public void LoadResourceDataCollecting (bool isSuccess)
	{
		Debug.Log ("采集资源加载数据");
		jc.CallStatic ("gameLoadResource", isSuccess);
	}

	/// <summary>
	/// 采集登出数据
	/// </summary>
	public void logoutDataCollecting (int actTime, int putTime)
	{
		Debug.Log ("采集登出数据");
		jc.CallStatic ("logout", actTime, putTime);
	}

	/// <summary>
	/// APP 挂起
	/// </summary>
	public void OffLineDataCollecting (int actTime, int putTime)
	{
		Debug.Log ("采集app挂起");
		jc.CallStatic ("offLine", actTime, putTime);
	}

	/// <summary>
	/// 自定义事件 采集
	/// </summary>
	public void CustomEventDataCollecting (int eventId, int actTime, string content)
	{
		Debug.Log ("采集自定义事件数据，事件ID：" + eventId);
		jc.CallStatic ("customEvent", eventId, actTime, content);
	}

	/// <summary>
	/// 获得CPU使用率 
	/// </summary>
	public int getDeviceProcessOfNum ()
	{
		// Read as an int; a Java method returning another type would not match this generic
		// argument.
		int value = jc.CallStatic <int> ("getDeviceProcessOfNum"); 
		return value;
	}

	/// <summary>
	/// 获取剩余内存
	/// </summary>
	public long getDeviceFreeMemory ()
	{
		// Read as a long; the generic type must match the Java return type just as for the int
		// call above.
		long value = jc.CallStatic <long> ("getDeviceFreeMemory");
		return value;
	}

	/// <summary>
	/// 获取SD可用的空间 
	/// </summary>
	public string getDeviceSDCardSpace (int type)
	{
		return jc.CallStatic <string> ("getDeviceSDCardSpace", type);
	}

	/// <summary>
	/// 设置Debug模式 
	/// </summary>
	public void setDebugModel (bool isDebug)
	{
		jc.CallStatic ("setDebugModel", isDebug);
	}

	/// <summary>
	/// 账户关联注册.
	/// </summary>
	public void commondRegister (string  gameAccount, string  gamePassword, string accessId, string  accessPassword,
	                             string  accessType, string  accessSeed, string  gameId, string  channelId)
	{
		// The Java method name is commonRegister, not the C# spelling. Renaming this method needs
		// no Java change, but the string must keep matching the Java method.
		jc.CallStatic ("commonRegister", gameAccount, gamePassword, accessId, accessPassword,
		               accessType, accessSeed, gameId, channelId);
	}

	/// <summary>
	/// 设置注册服务器.
	/// </summary>
	public void setRegisterService (string  url)
	{
		jc.CallStatic ("setRegisterService", url);
	}

	/// <summary>
	/// 一键交易注册.
	/// </summary>
	public void oneKeyRegister (string  accessId,
	                            string  accessPassword, string  accessType, string  accessSeed, string  gameId, string  channelId)
	{
		// Takes the same access and id arguments as commondRegister, without the game account and
		// password.
		jc.CallStatic ("oneKeyRegister", accessId, accessPassword, accessType, accessSeed, gameId, channelId);
	}

	/// <summary>
	/// 玩家信息相关.
	/// </summary>
	public void setPlayerInfo (string  account, string  channelId, string  gameId, string  fenBianLv)
	{
		jc.CallStatic ("setPlayerInfo", account, channelId, gameId, fenBianLv);
	}

	/// <summary>
	/// 自定义事件
	/// </summary>
	public void adCustomEvent (string eventId)
	{
		// Only the event id is sent, unlike CustomEventDataCollecting, which also passes a time
		// and content.
		jc.CallStatic ("adCustomEvent", eventId);
	}
	
}
