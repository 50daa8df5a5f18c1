using System.Collections.Generic;

/// <summary>
/// Hands a message's arguments to the handlers added to it.
/// </summary>
public class EventDispatchers
{
	public delegate void EventHandler (int messageId, object args);

	private readonly List<KeyValuePair<int, EventHandler>> handlers = new List<KeyValuePair<int, EventHandler>> ();

	public void addEventListener (int messageId, EventHandler handler)
	{
		handlers.Add (new KeyValuePair<int, EventHandler> (messageId, handler));
	}

	public void DispatchNowAll (object args)
	{
		foreach (KeyValuePair<int, EventHandler> pair in handlers.ToArray ()) {
			pair.Value (pair.Key, args);
		}
	}
}
