using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server. Frames go both ways as int32 length (of what follows), int32
/// message id, body, big-endian. Frames arrive on a background thread into a queue that
/// Client.NetMessageDispather drains on the main thread.
/// </summary>
public class UnitySocket
{
	private static UnitySocket instance;

	public static UnitySocket Instance {
		get {
			if (instance == null) {
				instance = new UnitySocket ();
			}
			return instance;
		}
	}

	private string host;
	private int port;
	private TcpClient client;
	private readonly Queue<KeyValuePair<int, byte[]>> received = new Queue<KeyValuePair<int, byte[]>> ();

	/// <summary>True once the connection that Connect started is up, until it closes.</summary>
	public bool Connected {
		get {
			TcpClient c = client;
			return c != null && c.Connected;
		}
	}

	/// <summary>Takes the server address from Config and drops what is still queued.</summary>
	public void SocketInit ()
	{
		host = Config.getInstance ().ServerIp;
		port = Config.getInstance ().ServerPort;
		lock (received) {
			received.Clear ();
		}
	}

	/// <summary>Starts connecting; Connected tells when it is done.</summary>
	public void Connect ()
	{
		Close ();
		TcpClient c = new TcpClient ();
		client = c;
		try {
			c.BeginConnect (host, port, OnConnected, c);
		} catch (Exception e) {
			Debug.LogWarning ("connect to " + host + ":" + port + " failed: " + e.Message);
		}
	}

	private void OnConnected (IAsyncResult result)
	{
		TcpClient c = (TcpClient)result.AsyncState;
		try {
			c.EndConnect (result);
		} catch (Exception e) {
			Debug.LogWarning ("connect to " + host + ":" + port + " failed: " + e.Message);
			return;
		}
		Thread thread = new Thread (() => Receive (c));
		thread.IsBackground = true;
		thread.Start ();
	}

	private void Receive (TcpClient c)
	{
		try {
			BinaryReader reader = new BinaryReader (c.GetStream ());
			while (true) {
				int length = ReadInt (reader);
				int messageId = ReadInt (reader);
				byte[] body = reader.ReadBytes (length - 4);
				if (body.Length < length - 4) {
					break;
				}
				lock (received) {
					received.Enqueue (new KeyValuePair<int, byte[]> (messageId, body));
				}
			}
		} catch (Exception) {
			// The server closed the connection, or Close did.
		}
		c.Close ();
	}

	private static int ReadInt (BinaryReader reader)
	{
		byte[] b = reader.ReadBytes (4);
		if (b.Length < 4) {
			throw new EndOfStreamException ();
		}
		return (b [0] << 24) | (b [1] << 16) | (b [2] << 8) | b [3];
	}

	/// <summary>Takes the next received frame, if any.</summary>
	public bool TryReceive (out int messageId, out byte[] body)
	{
		lock (received) {
			if (received.Count == 0) {
				messageId = 0;
				body = null;
				return false;
			}
			KeyValuePair<int, byte[]> frame = received.Dequeue ();
			messageId = frame.Key;
			body = frame.Value;
			return true;
		}
	}

	public void sendData (SnailMessage message)
	{
		if (!Connected) {
			Debug.LogWarning ("not connected: message " + message.getHead ().getProtocolId () + " dropped");
			return;
		}
		byte[] body = ProtocolSequence.Encode (message.getBody ());
		MemoryStream frame = new MemoryStream ();
		WriteInt (frame, body.Length + 4);
		WriteInt (frame, (int)message.getHead ().getProtocolId ());
		frame.Write (body, 0, body.Length);
		try {
			client.GetStream ().Write (frame.ToArray (), 0, (int)frame.Length);
		} catch (Exception e) {
			Debug.LogWarning ("send failed: " + e.Message);
			Close ();
		}
	}

	private static void WriteInt (Stream stream, int value)
	{
		stream.WriteByte ((byte)(value >> 24));
		stream.WriteByte ((byte)(value >> 16));
		stream.WriteByte ((byte)(value >> 8));
		stream.WriteByte ((byte)value);
	}

	public void Close ()
	{
		if (client != null) {
			client.Close ();
			client = null;
		}
	}
}
