using System;

/// <summary>
/// What a ClientEventDispatcher hands its listeners with an event: one value, whose type each event
/// name fixes (a clip name, a list of ints, the tween's parameter...).
/// </summary>
public class ClientEventArgs : EventArgs
{
	public object data;
}
