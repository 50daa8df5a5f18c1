/// <summary>
/// Handler signature that receives the new sign text as a string.
/// </summary>
public delegate void ChangeSignDelegate(string sign);
