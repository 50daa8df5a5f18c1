namespace Meteor2._2_Protocol
{
	/// <summary>
	/// Purchase results that the shop tells apart.
	/// </summary>
	public enum ProtocolReslt
	{
		BongLess_GOLD = 71017,
	}
}
