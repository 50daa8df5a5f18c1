/*
 * Runs the client network loop on a persistent Unity object: Awake publishes the singleton, Start
 * loads config, initialises UnitySocket and registers a handler for SERVER_LOGIN_REQ, and Update
 * calls NetMessageDispather.OnUpdate every frame. Login messages are forwarded unchanged to every
 * listener in eventDispathce, and sendLoginGame sends an account and password through the same
 * socket.
 */
using System;
using UnityEngine;
using static Client;
using System.Net.Sockets;

public class SocketMgr : MonoBehaviour
{
	private static SocketMgr _instance;

	public EventDispatchers eventDispathce = new EventDispatchers();

	/// <summary>
	/// Logs an error but still returns null if read before Awake.
	/// </summary>
	public static SocketMgr GetInstance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("SocketMgr's instance is null");
            }
            return _instance;
        }
    }
    /// <summary>
    /// 初始化socket
    /// </summary>
	void Awake () 
	{
        _instance = this;
        DontDestroyOnLoad(this);
	}

    void Start() 
	{
		Config.getInstance().loadConfig();
		Input.imeCompositionMode=IMECompositionMode.On;
		Application.runInBackground = true;
		
		UnitySocket.Instance.SocketInit(); 
		
         NetMessageDispather.addEventListener(ServerMessage.SERVER_LOGIN_REQ, SeverLoginReq);
    }
	
	
	void Update()
	{
		NetMessageDispather.OnUpdate();
	}
	
	//SeverLoginReq
	private void  SeverLoginReq(int messageId, System.Object args)
	{
		//message handle
		if (eventDispathce != null)
			eventDispathce.DispatchNowAll( args);
    }

    //登录
    public void sendLoginGame(string userName, string password)
	{
		SnailMessage request = new SnailMessage();
		GameMessageHead m_head = new GameMessageHead();
		// Header protocol id and the body code and flag are fixed; only account and password vary
		// per call.
		m_head.setProtocolId(1L);
	    LoginReq m_Body = new LoginReq();
		m_Body.setPassword(password);
		m_Body.setAccount(userName);
		m_Body.setCode("ACA");
		m_Body.setFlag(1);
		request.setHead(m_head);
		request.setBody(m_Body);
		UnitySocket.Instance.sendData(request);
    }
}
