/*
 * Stores and loads a role's formation for each fight type as a JSON array of hero ids in the
 * player-prefs store. For example, ids 101 and 205 are saved as "[101,205]".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroFormationRW : MonoBehaviour
{
    public static void WriteFormation(string roleUID, int fightType, List<long> heroIds)
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < heroIds.Count; i++)
        {
            list.Add(heroIds[i]);
        }
        string content = MiniJSON.jsonEncode(list);
        PlayerPrefsManager.Instance.SetHeroFormationData(roleUID, fightType, content);
    }
	public static List<long> ReadFormation(string roleUID, int fightType)
    {
        List<long> list = new List<long>();
        string content = PlayerPrefsManager.Instance.GetHeroFormationData(roleUID, fightType);
        if (!string.IsNullOrEmpty(content))
        {
            try
            {
                // Bad content, a non-array value or a non-numeric element lands in the catch and
                // yields an empty list, as does missing content.
                ArrayList parMapJ = (ArrayList)MiniJSON.jsonDecode(content);
                for (int i = 0; i < parMapJ.Count; i++)
                {
                    list.Add(long.Parse(parMapJ[i].ToString()));
                }
            }
            catch (Exception)
            {
                //出错重置
                list = new List<long>();
            }
        }
        return list;
    }
	public static string ReadFormationInStringFormat(string roleUID, int fightType)
	{
		// Returns the raw stored JSON text, not parsed ids.
		string list = PlayerPrefsManager.Instance.GetHeroFormationData(roleUID, fightType);
		return list;
	}
	
}
