using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Preloads the icon prefabs of the sub-stage scenes (monster, hero patch, tips) before the switch
/// and hands out stage icons and tips from that cache; Clear empties it. Made on first use, on a
/// persistent object "SubCarbonPreloadManager".
/// </summary>
public class SubCarbonPreloadManager : MonoBehaviour
{
    public delegate void LoadCompleteDelegate();

    private const string MonsterIconPath = "Prefab/IconRes/Monster/MonsterIcon";
    private const string PatchIconPath = "Prefab/IconRes/Patch/PatchIcon";
    private const string GlobalTipsPath = "Prefab/IconPrefab/GlobalTips";

    private static SubCarbonPreloadManager s_Instance;

    private Dictionary<string, Object> mRes = new Dictionary<string, Object>();

    public static SubCarbonPreloadManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("SubCarbonPreloadManager");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<SubCarbonPreloadManager>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Loads one path a frame, then calls complete once.
    /// </summary>
    public void StartLoad(LoadCompleteDelegate complete)
    {
        StartCoroutine(Preload(complete));
    }

    IEnumerator Preload(LoadCompleteDelegate complete)
    {
        string[] paths = { MonsterIconPath, PatchIconPath, GlobalTipsPath };
        for (int i = 0; i < paths.Length; i++)
        {
            yield return null;
            Load(paths[i]);
        }
        complete();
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

    /// <summary>
    /// The monster icon prefab (children "Sprite" and "IsBoss/isBoss"); the sprite is named by the
    /// icon number itself.
    /// </summary>
    public void GetIconPrefabByMonsterNo(string no, ref Object result, ref string spriteName)
    {
        result = Load(MonsterIconPath);
        spriteName = no;
    }

    /// <summary>
    /// Type 0 the small icon, 1 the huge full icon; an unknown hero clears both outputs.
    /// </summary>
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

    public void GetPatchPrefabByNo(string no, ref Object result, ref string spriteName)
    {
        PatchResData data = null;
        XMLManager.getInstance().PatchResConfigXmlClass.PatchResDict.TryGetValue(no, out data);
        result = data == null ? null : Load(PatchIconPath);
        spriteName = data == null ? string.Empty : data.Icon;
    }

    /// <summary>
    /// A new tips object under parent (the caller owns it), filled by TreasureIconTipsController.
    /// </summary>
    public void GetGlobalTips(ref GameObject tips, Transform parent, UIAtlas iconAtlas, string iconName, string iconBgName,
                              string name, string level, string price, string desc, bool isLevelShow = false, bool isSellShow = false)
    {
        tips = Object.Instantiate(Load(GlobalTipsPath)) as GameObject;
        tips.transform.parent = parent;
        tips.transform.localPosition = new Vector3(0, 125, -5);
        tips.transform.localScale = Vector3.one;
        tips.GetComponent<TreasureIconTipsController>().init(iconAtlas, iconName, iconBgName, name, level, price, desc, isLevelShow, isSellShow, string.Empty);
    }

    public void Clear()
    {
        mRes.Clear();
        Resources.UnloadUnusedAssets();
    }
}
