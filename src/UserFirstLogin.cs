/// <summary>
/// Called when the server reports that the account logs in for the first time (no role yet).
/// </summary>
public delegate void UserFirstLogin();
