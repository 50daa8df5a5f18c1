/// <summary>
/// Void delegate type that carries one bool, success, to its handlers.
/// </summary>
public delegate void FamilyCodeRespDelegate(bool success);
