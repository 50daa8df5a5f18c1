// Stand-in of the game's server: the game's config tables (Resources/Config beside the program, as
// the build copies them), which the server's rules share with the client: a row by table and No.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public static class Tables
{
	private static readonly Dictionary<string, XElement> tables = new Dictionary<string, XElement> ();

	/// <summary>The Property row of that No, or null.</summary>
	public static XElement Row (string table, object no)
	{
		XElement root;
		lock (tables) {
			if (!tables.TryGetValue (table, out root)) {
				root = XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "Config", table + ".xml")).Root;
				tables [table] = root;
			}
		}
		return root.Elements ("Property").FirstOrDefault (row => (string)row.Attribute ("No") == no.ToString ());
	}

	/// <summary>An int attribute of a row.</summary>
	public static int Int (string table, object no, string name)
	{
		return int.Parse ((string)Row (table, no).Attribute (name));
	}
}
