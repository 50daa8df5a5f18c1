using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component that raises named events: listeners are added and removed per event name and are
/// called, in the order they were added, with this component as sender.
/// </summary>
public class ClientEventDispatcher : MonoBehaviour
{
	/// <summary>Not serialized: a copy made by Instantiate starts with no listeners, as in Unity.</summary>
	[NonSerialized]
	private Dictionary<string, List<EventHandler<ClientEventArgs>>> listeners;

	/// <summary>A handler already listening to this name is not added twice.</summary>
	public void AddEventListener (string type, EventHandler<ClientEventArgs> handler)
	{
		if (listeners == null) {
			listeners = new Dictionary<string, List<EventHandler<ClientEventArgs>>> ();
		}
		List<EventHandler<ClientEventArgs>> list;
		if (!listeners.TryGetValue (type, out list)) {
			list = new List<EventHandler<ClientEventArgs>> ();
			listeners.Add (type, list);
		}
		if (!list.Contains (handler)) {
			list.Add (handler);
		}
	}

	/// <summary>Removes the handler equal to this one (same method and target); nothing when absent.</summary>
	public void RemoveEventListener (string type, EventHandler<ClientEventArgs> handler)
	{
		List<EventHandler<ClientEventArgs>> list;
		if (listeners != null && listeners.TryGetValue (type, out list)) {
			list.Remove (handler);
		}
	}

	/// <summary>
	/// Calls the listeners of the name as they stood when the dispatch began, so a handler may add
	/// or remove listeners (itself too) while it runs.
	/// </summary>
	public void DispatchEvent (string type, ClientEventArgs e)
	{
		List<EventHandler<ClientEventArgs>> list;
		if (listeners == null || !listeners.TryGetValue (type, out list)) {
			return;
		}
		foreach (EventHandler<ClientEventArgs> handler in list.ToArray ()) {
			handler (this, e);
		}
	}

	/// <summary>Drops every listener; subclasses call it from OnDestroy.</summary>
	public void Destroy ()
	{
		listeners = null;
	}
}
