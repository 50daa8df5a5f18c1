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

	/// <summary>The child element of that name, made empty when the account has none yet.</summary>
	public XElement Part (string name)
	{
		XElement part = Element.Element (name);
		if (part == null) {
			part = new XElement (name);
			Element.Add (part);
		}
		return part;
	}

	/// <summary>An int attribute of the role.</summary>
	public int RoleValue (string name)
	{
		return (int)Role.Attribute (name);
	}

	/// <summary>Adds to (or, negative, takes from) a numeric attribute of the role, e.g. its gold (diamonds) or coin.</summary>
	public void AddToRole (string name, long amount)
	{
		Role.SetAttributeValue (name, (long)Role.Attribute (name) + amount);
	}

	/// <summary>The role, its attributes named as LoginResp's fields.</summary>
	public XElement Role {
		get { return Element.Element ("role"); }
	}
}
