/// <summary>
/// A piece of logic that a screen or service owns (not a component): it starts with Enter, pauses
/// with Exist and is released with End, which removes what it subscribed.
/// </summary>
public abstract class CommonModule
{
	protected abstract void Enter ();

	protected abstract void Exist ();

	public abstract void End ();
}
