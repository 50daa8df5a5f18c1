/// <summary>
/// Parameterless void handler signature that carries no data to subscribers.
/// </summary>
public delegate void DelMailSuccessDelegate();
