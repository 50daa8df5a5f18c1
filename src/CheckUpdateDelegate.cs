/// <summary>
/// Handler signature taking one bool, isNeedUpdate, and returning nothing.
/// </summary>
public delegate void CheckUpdateDelegate(bool isNeedUpdate);
