/*
 * Scene singleton that passes player info and custom events to PandaUtils and reports a session
 * start or end on application pause, resume and quit.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	private AdManager ()
	{
	}

	static AdManager _instance = null;

	/// <summary>
	/// Set in Awake, so a read before any AdManager has awoken logs an error and returns null.
	/// </summary>
	public static AdManager Instance {
		get {
			if (_instance == null) {
				Debug.LogError ("AdManager instance is null");
			}
			
			return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
	}

	//-------------------------------------------------------------------------------------------------
	// 下面是游戏调用接口

	void OnApplicationQuit()
	{
		AdWhenEndGame (GameConfig.Instance.channelAdId, PlayerPrefsManager.Instance.GetUserName(), GameConfig.Instance.gameId);
	}
	void  OnApplicationPause(bool isPause)
	{
		// Pausing reports a session end and resuming reports a session start, in the same way as
		// the report on quit.
		if(isPause)
		{
			Debug.Log("=============挂起=============");
			AdWhenEndGame (GameConfig.Instance.channelAdId, PlayerPrefsManager.Instance.GetUserName(), GameConfig.Instance.gameId);
		}
		else 
		{
			Debug.Log("=============恢复=============");
			AdWhenStartGame (GameConfig.Instance.channelAdId, PlayerPrefsManager.Instance.GetUserName(), GameConfig.Instance.gameId);
		}
	}

	/// <summary>
	/// The arguments are passed through unchanged to PandaUtils.
	/// </summary>
	public void SetPlayerInfo(string account, string channelId, string gameId, string fenbianlv)
	{
		PandaUtils.Instance.setPlayerInfo (account, channelId, gameId, fenbianlv);
	}

	public void AdWhenStartGame(string channelId, string account, string gameId)
	{
	}

	public void AdWhenEndGame(string channelId, string account, string gameId)
	{
	}

	public void AdWhenCustomEvent(string eventId)
	{
		string channelId = GameConfig.Instance.channelAdId;
		string account = PlayerPrefsManager.Instance.GetUserName();
		string gameId = GameConfig.Instance.gameId;
		PandaUtils.Instance.adCustomEvent (eventId);
	}

	public void ShowADFromUrl(string url)
	{
	}
}
