using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers: quitting a fight, table look-ups (soldier type, hero icons and frames),
/// texts for times and mail attachments, "x,y" parsing, and the sort orders of the item lists.
/// </summary>
public class CommonHelper
{
	private static CommonHelper instance;

	public static CommonHelper Instance {
		get {
			if (instance == null) {
				instance = new CommonHelper ();
			}
			return instance;
		}
	}

	/// <summary>Asks the server to end the running fight (QUITFIGHT_REQ, no body); FightPauseBtn handles the 45088 reply.</summary>
	public void BattleQuitGame ()
	{
		NetUtils.Send (45081, true);
	}

	/// <summary>The soldier type (1-based) of a troop number, from the TroopConfig table.</summary>
	public int GetSoldierTypeByNo (int troopNo)
	{
		return XMLManager.Instance.TroopConfigXmlClass.getTroopConfig (troopNo.ToString ()).SoldierType;
	}

	/// <summary>"x,y" as a vector; an empty text (attribute absent) is zero.</summary>
	public Vector2 GetVector2FromString (string text)
	{
		if (text == string.Empty) {
			return new Vector2 (0f, 0f);
		}
		string[] parts = text.Split (',');
		return new Vector2 (float.Parse (parts [0], CultureInfo.InvariantCulture), float.Parse (parts [1], CultureInfo.InvariantCulture));
	}

	/// <summary>The small icon sprite of a hero (HeroResConfig IPSN).</summary>
	public string GetHeroSmallIconFromHeroNo (string heroNo)
	{
		return XMLManager.Instance.HeroResXmlClass.GetHeroItemData (heroNo).IPSN;
	}

	/// <summary>The frame sprite of a hero colour (1-based).</summary>
	public string GetColorSpriteNameFromColorType (int color)
	{
		return TaijiTools.HeroFrameColorSpriteNames [color - 1];
	}

	/// <summary>The frame sprite of a hero's colour.</summary>
	public string GetHeroColorSpriteFromHeroNo (int heroNo)
	{
		return GetColorSpriteNameFromColorType (XMLManager.Instance.HeroXmlVOClass.GetHeroItemData (heroNo.ToString ()).color);
	}

	/// <summary>Seconds as "hh:mm:ss", e.g. 3725 gives "01:02:05".</summary>
	public string GetTimeString (int seconds)
	{
		return string.Format ("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>A server time (milliseconds since 1970, UTC) as local "yyyy-MM-dd HH:mm".</summary>
	public string GetRequiredTimeString (long time)
	{
		return new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds (time).ToLocalTime ().ToString ("yyyy-MM-dd HH:mm");
	}

	/// <summary>
	/// What a mail's attachments give, as "name xnum" entries joined by ", ". Names as the mail screen
	/// shows them; an unknown type shows its number.
	/// </summary>
	public string GetMailAttachmentInfo (List<MailAttachMent> attachments)
	{
		List<string> parts = new List<string> ();
		foreach (MailAttachMent a in attachments) {
			parts.Add (GetAttachmentName (a) + " x" + a.mNum);
		}
		return string.Join (", ", parts.ToArray ());
	}

	private string GetAttachmentName (MailAttachMent a)
	{
		XMLManager xml = XMLManager.Instance;
		string no = a.mNo.ToString ();
		string key;
		switch (a.mType) {
		case 1: key = xml.HeroXmlVOClass.GetHeroItemData (no).name; break;
		case 2: key = xml.PatchResConfigXmlClass.GetHeroPatchData (no).Name; break;
		case 5: key = xml.EquipXmlClass.GetEquipItemData (no).name; break;
		case 6: key = xml.PropXmlClass.GetPropData (no).Name; break;
		case 11: key = "4-46-2"; break;
		case 12: key = "4-46-3"; break;
		case 13: key = "4-57-3"; break;
		case 15: key = "4-57-4"; break;
		case 16: key = "4-46-5"; break;
		case 18: key = "4-46-6"; break;
		default: return no;
		}
		return LocalizationManager.Instance.GetLocText (key);
	}

	/// <summary>Sort orders of the props screen: by item number.</summary>
	public int CompareEquipInfoRe (EquipInfoRe a, EquipInfoRe b)
	{
		return a.getEquipNo () - b.getEquipNo ();
	}

	public int CompareQueryFragmentInfoRe (QueryFragmentInfoRe a, QueryFragmentInfoRe b)
	{
		return a.getFragmentNo () - b.getFragmentNo ();
	}

	public int CompareStuffInfoRe (StuffInfoRe a, StuffInfoRe b)
	{
		return a.getStuffNo () - b.getStuffNo ();
	}

	public int ComparePropInfoRe (PropInfoRe a, PropInfoRe b)
	{
		return a.getPropNo () - b.getPropNo ();
	}
}
