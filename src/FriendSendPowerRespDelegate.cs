/// <summary>
/// Handler signature that receives a FriendPowerResp and returns no value.
/// </summary>
public delegate void FriendSendPowerRespDelegate(FriendPowerResp resp);
