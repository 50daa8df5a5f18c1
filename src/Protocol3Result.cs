namespace Meteor2._2_Protocol
{
	/// <summary>
	/// Results that every reply shares: success, and a session the server no longer knows.
	/// </summary>
	public enum Protocol3Result
	{
		SUCCESS = 1,
		SESSIONERROR = 10008,
	}
}
