/// <summary>
/// The data of the logged-in session that several screens share.
/// </summary>
public class ClientData
{
}
