/// <summary>
/// Handler signature that receives an UpdateNameResp and returns no value.
/// </summary>
public delegate void ChangeRoleNameResultDelegate(UpdateNameResp resp);
