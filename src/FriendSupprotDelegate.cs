/// <summary>
/// Handler signature that receives a FightHelpInfoResp and returns no value.
/// </summary>
public delegate void FriendSupprotDelegate(FightHelpInfoResp resp);
