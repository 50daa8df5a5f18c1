/// <summary>
/// Void delegate type that passes two integers, pos and amount, to its handlers.
/// </summary>
public delegate void OnChangeHpDelegate(int pos, int amount);
