/*
 * Keeps one path-keyed cache of battle prefabs and atlases loaded from Resources, and a single
 * instance is exposed through Instance. Callers queue paths with AddLoadList, AddBG and
 * AddWaveList. StartLoad appends the fixed common paths and the background and ornament atlas
 * paths, then a coroutine loads one path every two frames and fires LoadComplete once. Wave
 * resources use their own list: LoadWaveRes loads it and UnLoadWaveRes drops it. Getters read the
 * cache, and some load on a miss. Clear resets the lists and callbacks and empties the cache after
 * a short delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class FightPreloadManager : MonoBehaviour
{
    public delegate void LoadCompleteDelegate();
    public delegate void LoadWaveCompleteDelegate();
    List<string> mFightOrnament;
    /// <summary>
    /// Default background atlas, used when AddBG is never called; Clear sets it to empty.
    /// </summary>
    string mFightBGAtlas = "AssetBundle/Fight/FightBG/1001";
    /// <summary>
    /// Empty means the fight has no ornament atlas, and GetOrnamentAtlas then returns null.
    /// </summary>
    string mFightOrnaAtlas = string.Empty;
    List<string> mCommonPath;
    List<string> mFightPath;
    List<string> mInfinitPath;

    /// <summary>
    /// Values can be null when Resources.Load finds no GameObject, because of the "as" cast; the
    /// ContainsKey checks then keep that null entry and never retry it.
    /// </summary>
    Dictionary<string, GameObject> mRes;

    string m_Effect_Die = "AssetBundle/FightSoldier/Effect_Attack/Effect_Die";
    /// <summary>
    /// Read this and the other fixed-path getters only after Preload has run; before that the
    /// Dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public GameObject GetEffect_Die()
    {
        return mRes[m_Effect_Die];
    }

    private string m_BossEffect_Die = "AssetBundle/FightEffect/Common/BossDieEffect";
    public GameObject GetBossDieEffect()
    {
        return mRes[m_BossEffect_Die];
    }

    string m_AddMp_1 = "AssetBundle/Fight/HeroSkill/AddMp_1";
    public GameObject GetMp()
    {
        return mRes[m_AddMp_1];
    }
    string m_OnclickPre = "AssetBundle/FightSoldier/OnClickPre/OnClick";
    public GameObject GetOnclickPre()
    {
        return mRes[m_OnclickPre];
    }

    string mHint = "AssetBundle/FightSoldier/Hint/Hint";
    public GameObject GetHint()
    {
        return mRes[mHint];
    }

    string mEffectSoldier = "AssetBundle/FightSoldier/Effect_Soldier/Effect_Soldier";
    public GameObject GetEffectSoldier()
    {
        return mRes[mEffectSoldier];
    }

    string mGrid = "AssetBundle/FightSoldier/Grid/Grid";
    public GameObject GetGrid()
    {
        return mRes[mGrid];
    }

    string mRing_1 = "AssetBundle/FightSoldier/Ring/Ring_1/Ring_1";
    public GameObject GetRing_1()
    {
        return mRes[mRing_1];
    }

    string mRing_Soldier = "AssetBundle/FightSoldier/Ring/Ring_Soldier/Ring_Soldier";
    public GameObject GetRing_Soldier()
    {
        return mRes[mRing_Soldier];
    }

    /// <summary>
    /// These two sounds are preloaded but have no getter here; GetSkillSound with the same path
    /// finds them in the cache.
    /// </summary>
    string mCancelBlock = "AssetBundle/Fight/SkillSound/NPC/CancelBlock";

    string mDing = "AssetBundle/Fight/SkillSound/NPC/Ding";

    /// <summary>
    /// Appends without clearing, so a second StartLoad without Clear adds duplicates; Preload's
    /// ContainsKey check skips the repeats.
    /// </summary>
    void InitCommon()
    {
        mCommonPath.Add(m_Effect_Die);
        mCommonPath.Add(m_BossEffect_Die);
        mCommonPath.Add(m_AddMp_1);
        mCommonPath.Add(m_OnclickPre);
        mCommonPath.Add(mHint);
        mCommonPath.Add(mEffectSoldier);
        mCommonPath.Add(mGrid);
        mCommonPath.Add(mRing_1);
        mCommonPath.Add(mRing_Soldier);
        mCommonPath.Add(mCancelBlock);
        mCommonPath.Add(mDing);
    }
    /// <summary>
    /// Comes from HPManager, not from this cache.
    /// </summary>
    public GameObject GetHpMpBars()
    {
        return HPManager.Instance.HPMPBarPrefab;
    }

    private static FightPreloadManager _instance = null;

    /// <summary>
    /// Set in Awake, so it is null until an instance has woken; a later Awake replaces it.
    /// </summary>
    internal static FightPreloadManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Keeps the component, and with it the cache, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        _instance = this;

        // The Add* methods use these collections, so this component must have woken before they
        // are called.
        mCommonPath = new List<string>();  
        mFightPath = new List<string>();
        mInfinitPath = new List<string>();
        mRes = new Dictionary<string, GameObject>();
        mFightOrnament = new List<string>();
    }



    /// <summary>
    /// For example, AddBG("1002", "a,b") sets ".../FightBG/1002" and ".../FightBG/orna_1002" and
    /// adds "a" and "b". Ornament names pile up across calls until Clear. An empty ornament leaves
    /// the earlier ornament atlas path as it was.
    /// </summary>
    public void AddBG(string bg, string ornament)
    {
        mFightBGAtlas = "AssetBundle/Fight/FightBG/" + bg;
        if (ornament != string.Empty)
        {
            mFightOrnaAtlas = "AssetBundle/Fight/FightBG/orna_" + bg;
            string[] okkk = ornament.Split(',');

            for (int i = 0; i < okkk.Length; i++)
            {
                mFightOrnament.Add(okkk[i]);
            }
        }     
    }


    /// <summary>
    /// Duplicate paths are ignored, so each wave asset is queued once.
    /// </summary>
    public void AddWaveList(string path)
    {
        if (!mInfinitPath.Contains(path))
        {
            mInfinitPath.Add(path);
        }

    }

    /// <summary>
    /// One-shot callbacks: each is set to null after it fires, so it must be assigned again before
    /// the next load.
    /// </summary>
    public LoadCompleteDelegate LoadComplete;
    public LoadWaveCompleteDelegate LoadWaveComplete;

    LoadingControl mLoadingControl;

    /// <summary>
    /// Preload reads Count on every pass, so paths added while loading is under way are still
    /// picked up.
    /// </summary>
    public void AddLoadList(string path)
    {
        if (!mFightPath.Contains(path))
        {
            mFightPath.Add(path);
        }
    }


    /// <summary>
    /// The common, background and ornament paths come after the caller's queued paths, so those
    /// load first.
    /// </summary>
    public void StartLoad()
    {
        InitCommon();

        mFightPath.AddRange(mCommonPath);
        mFightPath.Add(mFightBGAtlas);
        mFightPath.Add(mFightOrnaAtlas);

        StartCoroutine(Preload());
    }


    /// <summary>
    /// Two yields per path spread the synchronous Resources.Load calls over frames; 20 paths take
    /// about 40 frames. Entries already cached are skipped, but they still cost their two frames.
    /// </summary>
    IEnumerator Preload()
    {
        int i = 0;

        while (i < mFightPath.Count)
        {
            yield return null;

            yield return null;

            if (!mRes.ContainsKey(mFightPath[i]))
            {
                mRes.Add(mFightPath[i], Resources.Load(mFightPath[i], typeof(GameObject)) as GameObject);
            }           
            i++;
        }
      
        // Nulling the handler stops a later Preload run from calling the same handler again.
        if (LoadComplete != null)
        {           
            LoadComplete();
            LoadComplete = null;

            mLoadingControl = null;
        }

    }

    /// <summary>
    /// Removes every wave path from the cache, even a path that the fight list also loaded.
    /// UnloadUnusedAssets then frees assets that nothing references any more.
    /// </summary>
    public void UnLoadWaveRes()
    {
        for (int i = 0; i < mInfinitPath.Count; i++)
        {
            mRes.Remove(mInfinitPath[i]);
        }
        mInfinitPath.Clear();

        Resources.UnloadUnusedAssets();
    }

    public void LoadWaveRes()
    {      
        StartCoroutine(LoadInfititeRes());
    }

    /// <summary>
    /// Paced like Preload, two frames per path, and it skips paths already cached.
    /// </summary>
    IEnumerator LoadInfititeRes()
    {
        Debug.LogError(mInfinitPath.Count);

        int i = 0;

        while (i < mInfinitPath.Count)
        {
            yield return null;
            yield return null;   

            if (!mRes.ContainsKey(mInfinitPath[i]))
            {
                mRes.Add(mInfinitPath[i], Resources.Load(mInfinitPath[i], typeof(GameObject)) as GameObject);
            }


            i++;
        }  

        if (LoadWaveComplete != null)
        {
            LoadWaveComplete();
            LoadWaveComplete = null;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException if the background atlas was not preloaded.
    /// </summary>
    public UIAtlas GetFightBG()
    {
        UIAtlas atlas = mRes[mFightBGAtlas].GetComponent<UIAtlas>();
        return atlas;
    }
    /// <summary>
    /// Returns the live list, not a copy, so Clear empties what callers hold.
    /// </summary>
    public List<string> GetOrnament()
    {
        return mFightOrnament;
    }

    public UIAtlas GetOrnamentAtlas()
    {
        if (mFightOrnaAtlas == string.Empty)
        {
            return null;
        }

        UIAtlas atlas = mRes[mFightOrnaAtlas].GetComponent<UIAtlas>();
        return atlas;
    }

    public UIAtlas GetLuanruAtlas(string name)
    {

        return null;
    }

    /// <summary>
    /// On a miss it loads the atlas at once, caches it and returns its UIAtlas; later calls take
    /// the cached entry.
    /// </summary>
    public UIAtlas GetAnimationAtlas(string path)
    {
        if (mRes.ContainsKey(path))
        {
            UIAtlas result = mRes[path].GetComponent<UIAtlas>();
            return result;
        }
        else
        {
            GameObject asset = Resources.Load(path, typeof(GameObject)) as GameObject;

            mRes.Add(path, asset);
            return asset.GetComponent<UIAtlas>();
        }
    }

    /// <summary>
    /// Loads lazily like GetAnimationAtlas and caches a null result too, so a missing path keeps
    /// returning null without another load.
    /// </summary>
    public GameObject GetParticle(string path)
    {
        if (mRes.ContainsKey(path))
        {
            return mRes[path];
        }

        GameObject result = Resources.Load(path, typeof(GameObject)) as GameObject;
        mRes.Add(path, result);

        return result;
    }

    /// <summary>
    /// Uses the same lazy cache as GetParticle, so the two share entries for any path.
    /// </summary>
    public GameObject GetSkillSound(string path)
    {
        if (mRes.ContainsKey(path))
        {
            return mRes[path];
        }

        GameObject result = Resources.Load(path, typeof(GameObject)) as GameObject;
        mRes.Add(path, result);

        return result;
    }

    //------------------------------ Icon -----------------------------
    /**
     * Hero, Patch, Stuff Icon
     */
    public void GetIconPrefabByHeroNo(string no, int type, ref Object result, ref string spriteName)
    {
        // type 0 picks the small icon and type 1 the full-size one. Any other type leaves both ref
        // arguments as they were, even when the hero data exists.
        HeroResData data = null;
        XMLManager.getInstance().HeroResXmlClass.HeroResDict.TryGetValue(no, out data);

        if (data != null)
        {
            if (type == 0)
            {                
                result = Resources.Load("Prefab/IconRes/Hero/Icon/" + data.IP);
                spriteName = data.IPSN;
            }
            else if (type == 1)
            {
                result = Resources.Load("Prefab/IconRes/Hero/HugeFullIcon/" + data.FIP);
                spriteName = data.FIPSN;
            }
        }
        else
        {
            result = null;
            spriteName = string.Empty;
        }
    }
    public void GetPatchPrefabByNo(string no, ref Object result, ref string spriteName)
    {
        PatchResData data = null;
        XMLManager.getInstance().PatchResConfigXmlClass.PatchResDict.TryGetValue(no, out data);

        // All patches share one prefab, and the sprite name alone picks the icon.
        if (data != null)
        {
            result = Resources.Load("Prefab/IconRes/Patch/PatchIcon");
            spriteName = data.Icon;
        }
        else
        {
            result = null;
            spriteName = string.Empty;
        }
    }
    public void GetStuffPrefabByNo(string no, int type, ref Object result)
    {
        // Types 1 and 2 load the same prefab; every other type gives null.
        if (type == 1)
        {
            result = Resources.Load("Prefab/IconRes/Stuff/Icon/StuffIcon");
        }
        else if (type == 2)
        {
            result = Resources.Load("Prefab/IconRes/Stuff/Icon/StuffIcon");
        }
        else
        {
            result = null;
        }
    }

    //------------------------------ Global Tips -----------------------------
    /**
     * Global Tips
     */ 
    public void GetGlobalTips(ref GameObject tips, 
                                Transform parent,
                                UIAtlas iconAtlas,
                                string iconName, 
                                string iconBgName,
                                string name, 
                                string level, 
                                string price, 
                                string desc,
                                bool isLevelShow = false,
                                bool isSellShow = false)
    {
        // Each call makes a new instance. Setting localPosition after parenting places it 125
        // units above the parent's origin, whatever the parent's world position.
        Object prefab = Resources.Load("Prefab/IconPrefab/GlobalTips");
        tips = Object.Instantiate(prefab) as GameObject;

        tips.transform.parent = parent;
        tips.transform.localPosition = new Vector3(0, 125, -5);
        tips.transform.localScale = Vector3.one;

        tips.GetComponent<TreasureIconTipsController>().init(iconAtlas, iconName, iconBgName, name, level, price, desc, isLevelShow, isSellShow, string.Empty);
    }


    /// <summary>
    /// The wave list is not cleared here, and the cache is emptied later by ClearFightSource.
    /// </summary>
    public void Clear()
    {
        mCommonPath.Clear();
        mFightPath.Clear();
        mFightOrnament.Clear();
        mFightBGAtlas = string.Empty;
        mFightOrnaAtlas = string.Empty;
        LoadWaveComplete = null;
        LoadComplete = null;      

      
        FightProxy.Instance.Clear();

        StartCoroutine(ClearFightSource());
    }

    IEnumerator ClearFightSource()
    {
        // For 0.1 seconds after Clear the cached entries can still be read; after that the cache
        // is emptied and unreferenced assets are unloaded.
        yield return new WaitForSeconds(0.1f);
       
        mRes.Clear();//资源
        Resources.UnloadUnusedAssets();  
    }
}
