/*
 * Lazily loaded lookup tables: a random role-name table, used to build random character names from
 * comma-separated name lists, and a text table used to resolve text keys. Both dictionaries are
 * filled on first use and then served from the cache through the shared Instance.
 */
using System.Collections.Generic;

public class DataManager
{
	public DataManager()
	{
		
	}
	private static DataManager s_Instance = null;
		/// <summary>
		/// The instance is created on the first read of this property and reused afterwards.
		/// </summary>
		public static DataManager Instance
		{
				get
				{
						if (s_Instance == null)
						{
								s_Instance = new DataManager();
						}

						return s_Instance;
				}
		}
	private const string INDEXFILE = "RandomName";

	Dictionary<string, RandomRoleName> m_RandomName;
		/// <summary>
		/// Loads the table on the first lookup; an unknown key returns null rather than throwing.
		/// </summary>
		public RandomRoleName GetRandomRoleName(string key)
		{
			if (m_RandomName == null)
			{
				LoadRoleName();
			}
			return m_RandomName.ContainsKey(key) ? m_RandomName[key] : null;
		}

		public void LoadRoleName()
		{
			RandomNameXmlVO data = new RandomNameXmlVO();
			m_RandomName = data.mDict;
		}

	/// <summary>
	/// Picks one random entry from the "surname" list, plus one from the "man" list for gender 1 or
	/// the "woman" list for gender 0, joined as name + "." + surname; lists "Li,Wang" and "Ming"
	/// can give "Ming.Wang". Any other gender leaves the name empty, giving ".Wang".
	/// </summary>
	public string GetRandomNameByGender(int gender)
	{
		string ret = string.Empty;
		RandomRoleName surname = DataManager.Instance.GetRandomRoleName("surname");
		string[] surNameArray = surname.text.Split(',');
		string xing = string.Empty;
		string name = string.Empty;
		if (surNameArray != null && surNameArray.Length > 0)
		{
			// Range with int arguments excludes the upper bound, so the index stays inside the
			// array.
			int rd = UnityEngine.Random.Range(0, surNameArray.Length);
			xing = surNameArray[rd];
		}
		if (gender == 1)
		{
			RandomRoleName ramName = DataManager.Instance.GetRandomRoleName("man");
			string[] ramNameArray = ramName.text.Split(',');
			if (ramNameArray != null && ramNameArray.Length > 0)
			{
				int rd = UnityEngine.Random.Range(0, ramNameArray.Length);
				name = ramNameArray[rd];
			}
		}
		
		if (gender == 0)
		{
			RandomRoleName ramName = DataManager.Instance.GetRandomRoleName("woman");
			string[] ramNameArray = ramName.text.Split(',');
			if (ramNameArray != null && ramNameArray.Length > 0)
			{
				int rd = UnityEngine.Random.Range(0, ramNameArray.Length);
				name = ramNameArray[rd];
			}
		}
		ret = name + "." + xing;
		return ret;
	}

	Dictionary<string, GameTextInfo> m_Text;

	/// <summary>
	/// Returns the key itself when no entry exists, so a missing text shows its key instead of
	/// failing.
	/// </summary>
	public string GetText(string textNo)
	{
		GameTextInfo info = Getm_Text(textNo);
		if(info == null)
		{
			return textNo;
		}
		return info.text;
	}
	GameTextInfo Getm_Text(string key)
	{
		if(m_Text == null)
		{
			m_Text = XMLManager.getInstance().TextXmlClass.mDict;
		}
		return m_Text.ContainsKey(key) ? m_Text[key] : null;
	}

}
