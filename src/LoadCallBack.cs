/// <summary>
/// Variadic handler: callers may pass any number of arguments, which arrive as one object array.
/// </summary>
public delegate void LoadCallBack(params object[] args);
