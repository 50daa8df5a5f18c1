/// <summary>
/// Handler signature that receives a ChangePicResp and returns no value.
/// </summary>
public delegate void ChangeRolePicDelegate(ChangePicResp resp);
