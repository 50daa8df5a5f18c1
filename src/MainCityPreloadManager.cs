using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the main city's hero art before the scene is entered: StartLoad loads, a hero a frame,
/// the icon and the full portrait of every hero series the role has (ClientData.HeroStateList),
/// then calls back (the caller then switches to "MainCity"). GetIconPrefabByHeroNo hands them out
/// from that cache (type 0: "Prefab/IconRes/Hero/Icon/"+IP with sprite IPSN, type 1:
/// ".../HugeFullIcon/"+FIP with FIPSN), loading what is not cached yet. Clear empties the cache.
/// Made on first use on a persistent object.
/// </summary>
public class MainCityPreloadManager : MonoBehaviour
{
	public delegate void LoadCompleteDelegate();

	private static MainCityPreloadManager _instance;

	public static MainCityPreloadManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("MainCityPreloadManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<MainCityPreloadManager>();
			}
			return _instance;
		}
	}

	private Dictionary<string, Object> mRes = new Dictionary<string, Object>();

	public void StartLoad(LoadCompleteDelegate complete)
	{
		StartCoroutine(Preload(complete));
	}

	IEnumerator Preload(LoadCompleteDelegate complete)
	{
		Object prefab = null;
		string spriteName = string.Empty;
		foreach (QueryHeroInfoRe hero in Client.Instance().Data.HeroStateList.ToArray())
		{
			yield return null;
			GetIconPrefabByHeroNo(hero.getHeroNo().ToString(), 0, ref prefab, ref spriteName);
			GetIconPrefabByHeroNo(hero.getHeroNo().ToString(), 1, ref prefab, ref spriteName);
		}
		if (complete != null)
		{
			complete();
		}
	}

	/// <summary>Types other than 0 and 1 leave result and spriteName as passed; an unknown hero resets them.</summary>
	public void GetIconPrefabByHeroNo(string no, int type, ref Object result, ref string spriteName)
	{
		HeroResData data = null;
		XMLManager.getInstance().HeroResXmlClass.HeroResDict.TryGetValue(no, out data);
		if (data == null)
		{
			result = null;
			spriteName = string.Empty;
		}
		else if (type == 0)
		{
			result = Load("Prefab/IconRes/Hero/Icon/" + data.IP);
			spriteName = data.IPSN;
		}
		else if (type == 1)
		{
			result = Load("Prefab/IconRes/Hero/HugeFullIcon/" + data.FIP);
			spriteName = data.FIPSN;
		}
	}

	private Object Load(string path)
	{
		Object res;
		if (!mRes.TryGetValue(path, out res))
		{
			res = Resources.Load(path);
			mRes.Add(path, res);
		}
		return res;
	}

	/// <summary>Drops the cached art (before leaving for a fight scene) and frees what nothing uses.</summary>
	public void Clear()
	{
		mRes.Clear();
		Resources.UnloadUnusedAssets();
	}
}
