// Stand-in of the game's server: the chat channel, of which only the announcement is here. A chat
// request of the login-message type (4) is answered with the world's <notice title text> as a chat
// message of type 4, "title^text"; other types get no answer (there is no chat).
using System;
using System.Xml.Linq;

public static class ChatHandler
{
	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_CHAT_REQ] = Chat;
	}

	private static void Chat (Session session, byte[] body)
	{
		int type = GameServer.Decode<ChatReq> (body).getMsgType ();
		XElement notice = session.Server.World.Element ("notice");
		if (type != (int)ChatMsgType.LoginMsg || notice == null) {
			Console.Error.WriteLine ("game server: no chat of type " + type);
			return;
		}
		ChatResp response = new ChatResp ();
		response.setResult (1);
		response.setMsgType (type);
		response.setMsgContent ((string)notice.Attribute ("title") + "^" + (string)notice.Attribute ("text"));
		session.Send (ServerMessage.SERVER_CHAT_RESP, response);
	}
}
