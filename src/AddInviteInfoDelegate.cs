/// <summary>
/// Callback signature that receives an AddInviteInfoResp and returns nothing.
/// </summary>
public delegate void AddInviteInfoDelegate(AddInviteInfoResp resp);
