/// <summary>
/// Handler signature that receives a ReadMailResp and returns no value.
/// </summary>
public delegate void MailContentArrived(ReadMailResp mailResp);
