// Stand-in of the game's server: listens on 127.0.0.1, reads the client's frames (big-endian int32
// length of what follows, int32 message id, body), hands each to the handler of its id, and lets the
// handlers answer or push frames. Tests read what it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServer
{
	/// <summary>Handles one request: the body is as received; answer through the session.</summary>
	public delegate void Handler (Session session, byte[] body);

	/// <summary>A frame the server received and handled.</summary>
	public class Frame
	{
		public readonly int MessageId;
		public readonly byte[] Body;

		public Frame (int messageId, byte[] body)
		{
			MessageId = messageId;
			Body = body;
		}

		public T Decode<T> () where T : MessageBody, new()
		{
			return GameServer.Decode<T> (Body);
		}
	}

	/// <summary>The in-memory world; handlers run one at a time under its lock.</summary>
	public readonly World World;
	/// <summary>The handler of each request id.</summary>
	public readonly Dictionary<int, Handler> Handlers = new Dictionary<int, Handler> ();

	private readonly TcpListener listener;
	private readonly List<Session> sessions = new List<Session> ();
	private readonly List<Frame> received = new List<Frame> ();

	public GameServer (int port, string worldFile)
	{
		World = new World (worldFile);
		listener = new TcpListener (IPAddress.Loopback, port);
		LoginHandler.Register (this);
		HeroHandler.Register (this);
		CampaignHandler.Register (this);
		ActivityHandler.Register (this);
		ShopHandler.Register (this);
		RoleHandler.Register (this);
		MailHandler.Register (this);
		FriendHandler.Register (this);
		ChatHandler.Register (this);
		ChargeHandler.Register (this);
		FightHandler.Register (this);
		ItemHandler.Register (this);
		GuideHandler.Register (this);
		InfiniteHandler.Register (this);
		FightEndHandler.Register (this);
		TowerHandler.Register (this);
		// After FightEndHandler: the arena's fight end hands every fight but a duel on to it.
		ArenaHandler.Register (this);
	}

	/// <summary>The port listened on (the one picked when 0 was asked, once started).</summary>
	public int Port {
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	/// <summary>What the server has received and handled so far, oldest first.</summary>
	public List<Frame> Received {
		get {
			lock (received) {
				return new List<Frame> (received);
			}
		}
	}

	public static T Decode<T> (byte[] body) where T : MessageBody, new()
	{
		T message = new T ();
		ProtocolSequence.Read (message, new MemoryStream (body));
		return message;
	}

	public void Start ()
	{
		listener.Start ();
		Thread thread = new Thread (Accept);
		thread.IsBackground = true;
		thread.Start ();
	}

	public void Stop ()
	{
		listener.Stop ();
		foreach (Session session in Sessions ()) {
			session.Close ();
		}
	}

	/// <summary>Sends a frame unasked to every connected client.</summary>
	public void Push (int messageId, MessageBody body)
	{
		foreach (Session session in Sessions ()) {
			session.Send (messageId, body);
		}
	}

	/// <summary>Sends a frame unasked to the clients logged in with that account.</summary>
	public void Push (Account account, int messageId, MessageBody body)
	{
		foreach (Session session in Sessions ()) {
			if (session.Account == account) {
				session.Send (messageId, body);
			}
		}
	}

	/// <summary>Whether a client is logged in with that account now.</summary>
	public bool Online (Account account)
	{
		return Sessions ().Exists (session => session.Account == account);
	}

	private List<Session> Sessions ()
	{
		lock (sessions) {
			return new List<Session> (sessions);
		}
	}

	private void Accept ()
	{
		try {
			while (true) {
				Session session = new Session (this, listener.AcceptTcpClient ());
				lock (sessions) {
					sessions.Add (session);
				}
				Thread thread = new Thread (() => Serve (session));
				thread.IsBackground = true;
				thread.Start ();
			}
		} catch (SocketException) {
			// Stop closed the listener.
		} catch (ObjectDisposedException) {
		}
	}

	private void Serve (Session session)
	{
		int messageId;
		byte[] body;
		while (session.Receive (out messageId, out body)) {
			try {
				Handler handler;
				if (!Handlers.TryGetValue (messageId, out handler)) {
					Console.Error.WriteLine ("game server: no handler for message " + messageId);
				} else {
					lock (World) {
						handler (session, body);
					}
				}
			} catch (Exception e) {
				Console.Error.WriteLine ("game server: message " + messageId + " failed: " + e);
			}
			lock (received) {
				received.Add (new Frame (messageId, body));
			}
		}
		session.Close ();
		lock (sessions) {
			sessions.Remove (session);
		}
	}
}
