// Stand-in of the game's server: one account of its world, the <account name password> element of
// World.xml with its role and whatever else later handlers keep under it.
using System.Xml.Linq;

public class Account
{
	public readonly XElement Element;

	public Account (XElement element)
	{
		Element = element;
	}

	public string Name {
		get { return (string)Element.Attribute ("name"); }
	}

	public string Password {
		get { return (string)Element.Attribute ("password"); }
	}

	/// <summary>The role, its attributes named as LoginResp's fields.</summary>
	public XElement Role {
		get { return Element.Element ("role"); }
	}
}
