// Stand-in of the game's server: one client's connection, the frames both ways (big-endian int32
// length of what follows, int32 message id, body) and the account logged in on it.
using System;
using System.IO;
using System.Net.Sockets;

public class Session
{
	public readonly GameServer Server;
	/// <summary>The account logged in on this connection; null before the login.</summary>
	public Account Account;

	private readonly TcpClient client;
	private readonly Stream stream;

	public Session (GameServer server, TcpClient client)
	{
		Server = server;
		this.client = client;
		stream = client.GetStream ();
	}

	/// <summary>Sends one frame: a response or a push.</summary>
	public void Send (int messageId, MessageBody body)
	{
		byte[] bytes = ProtocolSequence.Encode (body);
		byte[] frame = new byte[8 + bytes.Length];
		Put (frame, 0, bytes.Length + 4);
		Put (frame, 4, messageId);
		bytes.CopyTo (frame, 8);
		try {
			lock (stream) {
				stream.Write (frame, 0, frame.Length);
			}
		} catch (Exception e) {
			Console.Error.WriteLine ("game server: send of " + messageId + " failed: " + e.Message);
		}
	}

	/// <summary>Reads the next frame; false once the client has gone.</summary>
	public bool Receive (out int messageId, out byte[] body)
	{
		messageId = 0;
		body = null;
		try {
			byte[] head = Take (8);
			if (head == null) {
				return false;
			}
			messageId = Get (head, 4);
			body = Take (Get (head, 0) - 4);
			return body != null;
		} catch (Exception) {
			// The client or Stop closed the connection.
			return false;
		}
	}

	public void Close ()
	{
		client.Close ();
	}

	private byte[] Take (int count)
	{
		byte[] bytes = new byte[count];
		for (int read = 0; read < count;) {
			int n = stream.Read (bytes, read, count - read);
			if (n <= 0) {
				return null;
			}
			read += n;
		}
		return bytes;
	}

	private static int Get (byte[] b, int at)
	{
		return (b [at] << 24) | (b [at + 1] << 16) | (b [at + 2] << 8) | b [at + 3];
	}

	private static void Put (byte[] b, int at, int value)
	{
		b [at] = (byte)(value >> 24);
		b [at + 1] = (byte)(value >> 16);
		b [at + 2] = (byte)(value >> 8);
		b [at + 3] = (byte)value;
	}
}
