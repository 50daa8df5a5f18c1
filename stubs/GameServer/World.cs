// Stand-in of the game's server: its world in memory, seeded from World.xml. The XML stays the state:
// each account is its element, and a handler reads (and changes) its own part of it, e.g. the role,
// later the heroes, items, mails or friends. Nothing is written back to the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

public class World
{
	private readonly XElement root;
	private readonly XElement newAccount;
	private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account> ();
	private int lastRoleId;

	public World (string file)
	{
		root = XDocument.Load (file).Root;
		newAccount = root.Element ("newAccount");
		foreach (XElement element in root.Elements ("account")) {
			Add (new Account (element));
		}
	}

	/// <summary>The account of that name, or null.</summary>
	public Account Find (string name)
	{
		Account account;
		accounts.TryGetValue (name, out account);
		return account;
	}

	/// <summary>The account whose role bears that name, or null.</summary>
	public Account FindRole (string roleName)
	{
		foreach (Account account in accounts.Values) {
			if ((string)account.Role.Attribute ("roleName") == roleName) {
				return account;
			}
		}
		return null;
	}

	/// <summary>Every account of the world.</summary>
	public IEnumerable<Account> Accounts ()
	{
		return accounts.Values;
	}

	/// <summary>The world's own element of that name (not an account's), e.g. the server's notice; or null.</summary>
	public XElement Element (string name)
	{
		return root.Element (name);
	}

	/// <summary>Makes an account from newAccount, its role named after it with a fresh roleId.</summary>
	public Account Create (string name, string password)
	{
		XElement element = new XElement (newAccount);
		element.Name = "account";
		element.SetAttributeValue ("name", name);
		element.SetAttributeValue ("password", password);
		XElement role = element.Element ("role");
		role.SetAttributeValue ("roleId", lastRoleId + 1);
		role.SetAttributeValue ("roleUID", "R" + (lastRoleId + 1));
		role.SetAttributeValue ("roleName", name);
		root.Add (element);
		Account account = new Account (element);
		Add (account);
		return account;
	}

	private void Add (Account account)
	{
		accounts [account.Name] = account;
		lastRoleId = Math.Max (lastRoleId, (int)account.Role.Attribute ("roleId"));
	}

	/// <summary>One message of each child element of that name (none when parent is null).</summary>
	public static List<object> Messages<T> (XElement parent, string name) where T : MessageBody, new()
	{
		List<object> list = new List<object> ();
		if (parent != null) {
			foreach (XElement element in parent.Elements (name)) {
				list.Add (Message<T> (element));
			}
		}
		return list;
	}

	/// <summary>
	/// A message whose fields are set from the element's attributes of the same names (the others
	/// stay default), as World.xml names them after the message fields.
	/// </summary>
	public static T Message<T> (XElement element) where T : MessageBody, new()
	{
		T message = new T ();
		foreach (XAttribute attribute in element.Attributes ()) {
			FieldInfo field = typeof(T).GetField (attribute.Name.LocalName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (field != null) {
				field.SetValue (message, Convert.ChangeType (attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
			}
		}
		return message;
	}
}
