using static Client;

/// <summary>
/// Singleton for the chat channel: asks the server for the announcement and hands each chat
/// message to the added handlers as (message type (ChatMsgType), ChatResp).
/// </summary>
public class ChatState
{
	private static ChatState _Instance;

	public static ChatState Instance {
		get {
			if (_Instance == null)
				_Instance = new ChatState ();
			return _Instance;
		}
	}

	private EventDispatchers.EventHandler mMsgReciveHandler;

	private ChatState ()
	{
		NetMessageDispather.addEventListener (ServerMessage.SERVER_CHAT_RESP, ServerChatResp);
	}

	public void AddMsgReciveHandler (EventDispatchers.EventHandler handler)
	{
		mMsgReciveHandler += handler;
	}

	public void RemoveMsgReciveHandler (EventDispatchers.EventHandler handler)
	{
		mMsgReciveHandler -= handler;
	}

	/// <summary>Asks for the announcement: a chat request of the login-message type (4).</summary>
	public void ReQuestNotice ()
	{
		ChatReq req = new ChatReq ();
		req.setMsgType ((int)ChatMsgType.LoginMsg);
		NetUtils.Send (ServerMessage.SERVER_CHAT_REQ, req, true);
	}

	private void ServerChatResp (int messageId, object args)
	{
		if (mMsgReciveHandler != null) {
			mMsgReciveHandler (((ChatResp)args).getMsgType (), args);
		}
	}
}
