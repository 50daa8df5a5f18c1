/*
 * Loads asset bundles from the persistent data folder in groups called modules, as listed in a
 * LoadAsset XML config, and hands each loaded object to ResourcesManager under a path/name key.
 * LoadAssetData must run first so that the config TextAsset is cached; GetLoadAsset then parses it
 * lazily into per-module asset lists and a bundle-to-dependency map. Module requests are queued,
 * and one coroutine in Run handles them one at a time: ColletAssetCount fills m_BundleDic with the
 * bundles to fetch plus their dependency chains, LoadAsset downloads each one, and shared
 * dependency bundles stay open until no pending bundle needs them. Scenes load separately through
 * LoadScene, which keeps the current scene bundle open until a different scene is requested.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Callback used by every load request; it receives the argument array stored with the request once
/// loading finishes.
/// </summary>
public delegate void LoadCallBack(params object[] args);

public class DownloadManager : MonoBehaviour
{
    public delegate void DelegateProgress();

    /// <summary>
    /// One queued module request. Being a struct compared with default value equality, two handles
    /// match only when they hold the same module and args array instances, equal callbacks and the
    /// same additive flag, and the duplicate check in AddDownloadQueue relies on that.
    /// </summary>
    private struct DownloadHandle
    {
        public string[] module;
        public LoadCallBack callback;
        public bool additive;
        public object[] args;
    }

    /// <summary>
    /// Extension appended to every bundle URL built by both GetAssetPath overloads.
    /// </summary>
    private const string SUFFIX = ".unity3d";

    private static DownloadManager _Instance = null;
    /// <summary>
    /// Bundles still to download in the current request, keyed by Path/Bundle. Each list holds the
    /// config assets to read from that bundle and is empty for bundles added only as dependencies.
    /// Entries are removed as each bundle finishes.
    /// </summary>
    private Dictionary<string, List<Asset>> m_BundleDic = new Dictionary<string, List<Asset>>();//等下下载的AB包
    /// <summary>
    /// Dependency bundles kept open after loading so that bundles loaded later can use their shared
    /// content. DisposeDependence releases one once no pending bundle needs it, and ClearDic
    /// releases all that remain.
    /// </summary>
    private Dictionary<string, WWW> m_DependenceWWWDic = new Dictionary<string, WWW>();//依赖所有AB包,保存是为了使用里面的共享资源
    /// <summary>
    /// Modules whose assets are in the cache. ColletAssetCount skips these, and non-additive loads
    /// unload any of them missing from the new request.
    /// </summary>
    private List<string> m_LoadedModuleList = new List<string>();
    /// <summary>
    /// Font bundles stay open here; ClearDic does not touch this dictionary.
    /// </summary>
    private Dictionary<string, WWW> m_FontDic = new Dictionary<string, WWW>();//字体库

    /// <summary>
    /// Built by ParserAssetData: module name to the assets whose Need flag is true. It is null
    /// until the first parse.
    /// </summary>
    private Dictionary<string, List<Asset>> m_LoadAssetDataDic;//各个游戏等级所用资源集合
    /// <summary>
    /// BundleID to DependenceID from the config. Each bundle maps to exactly one dependency, and
    /// the first entry for a repeated BundleID wins.
    /// </summary>
    private Dictionary<string, string> m_BundleDependenceDic; //AB包依赖集合(Key:AB包名;Value:该AB包所依赖的AB包的名称，依赖的AB包已经被自动追加到Key中)
    private string m_DownloadURL;
    /// <summary>
    /// Reset to 0 by ColletAssetCount and set to the scene operation's progress by LoadSceneBundle.
    /// </summary>
    private float m_DownProgress;
    private int m_AssetTotalCount;
    /// <summary>
    /// Scene bundle kept open while that scene is current; LoadSceneBundle reuses it when the same
    /// scene name is requested again.
    /// </summary>
    private WWW m_CurrentSceneWWW;
    private string m_CurrentSceneName = string.Empty;

    /// <summary>
    /// Pending module requests, taken one at a time by Run.
    /// </summary>
    private Queue<DownloadHandle> m_DownloadHandleQueue = new Queue<DownloadHandle>();
    /// <summary>
    /// Raised after a scene finishes loading in bundle mode, once m_DownProgress has been updated.
    /// </summary>
    public event DelegateProgress UpdateProgressEvent;

    /// <summary>
    /// Finds an existing DownloadManager component on first access. Nothing here creates one, so
    /// the result is null if none is in the scene.
    /// </summary>
    public static DownloadManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(DownloadManager)) as DownloadManager;
            }
            return _Instance;
        }
    }

    public float DownloadProgress
    {
        get
        {
            // Truncates to two decimals: 0.6789 becomes 67 and then 0.67.
            return ((int)(m_DownProgress * 100)) / 100.0f;
        }
    }

    private string DownloadURL
    {
        get
        {
            // Built once from Application.persistentDataPath, so every bundle URL points at local
            // files under that folder.
            if (string.IsNullOrEmpty(m_DownloadURL))
            {
                m_DownloadURL = "File://" + Application.persistentDataPath;//指定AB包下载地址
            }
            return m_DownloadURL;
        }
    }

    private void Start()
    {
        // Kept across scene loads so that the queue coroutine started here keeps running.
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(Run());
    }

    /// <summary>
    /// Runs for the object's lifetime. It takes at most one request per pass and waits for that
    /// whole load before taking the next, so requests never overlap and shared state such as
    /// m_BundleDic serves one request at a time.
    /// </summary>
    private IEnumerator Run()
    {
        while (true)
        {
            if (m_DownloadHandleQueue.Count > 0)
            {
                DownloadHandle handler = m_DownloadHandleQueue.Dequeue();
                yield return StartCoroutine(LoadAssetByModules_Internal(handler.module, handler.callback, handler.additive, handler.args));
                if (m_DownloadHandleQueue.Count == 0)//当队列中所有任务全部执行完后，释放资源
                {
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }
            }
            // Yields a frame between checks; without it the endless loop would block the main
            // thread while the queue is empty.
            yield return null;
        }
    }

    /// <summary>
    /// 加载资源数据
    /// </summary>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadAssetData(LoadCallBack loadHandler, params object[] args)
    {
        // With bundles off, the config is read later through Resources, so the callback runs at
        // once.
        if (!COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            if (loadHandler != null)
            {
                loadHandler.Invoke(args);
            }
            return;
        }
        // In bundle mode the callback receives the caller's args once the config is loaded.
        StartCoroutine(LoadAssetXML(loadHandler, args));
    }

    /// <summary>
    /// Downloads the Config/LoadAsset bundle and caches its TextAsset under the same key that
    /// ParserAssetData reads back through ResourcesManager.LoadXMLAsset. Module loads need this
    /// done first, because in bundle mode that lookup only checks the cache.
    /// </summary>
    private IEnumerator LoadAssetXML(LoadCallBack loadHandler, params object[] args)
    {
        Debug.Log("Load AssetData...");
        //以下内容用于读取要加载的资源数据
        string assetDataName = GetAssetName("LoadAsset", "Config");
        string assetDataPath = GetAssetPath("LoadAsset", "Config");
        WWW www = new WWW(assetDataPath);
        yield return www;
        // On a repeat call the cached entry is kept and the newly downloaded bundle is only
        // unloaded.
        if (!ResourcesManager.Instance.IsExsitRes(assetDataName))
        {
            Object resObject = www.assetBundle.Load("LoadAsset", GetResType("TextAsset"));
            ResourcesManager.Instance.CacheResources(assetDataName, resObject);
        }
        // Unload(false) frees the bundle data but keeps the loaded TextAsset, which the cache
        // still references.
        www.assetBundle.Unload(false);
        www.Dispose();
        if (loadHandler != null)
        {
            loadHandler.Invoke(args);
        }
    }

    /// <summary>
    /// 读取模块所依赖的资源
    /// </summary>
    /// <param name="modules"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadAssetByModules(string[] modules, LoadCallBack loadHandler, params object[] args)
    {
        // A null module list or non-bundle mode finishes at once with the callback. Otherwise the
        // request is queued, and the callback runs after Run processes it.
        if (modules == null || !COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            if (loadHandler != null)
            {
                loadHandler.Invoke(args);
            }
            return;
        }
        // Non-additive: modules loaded earlier but absent from this list are unloaded before the
        // new ones load.
        AddDownloadQueue(modules, loadHandler, false, args);
    }

    /// <summary>
    /// 根据模块名读取该模块所依赖的资源
    /// </summary>
    /// <param name="module"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadMoudleAsset(string module, LoadCallBack loadHandler, params object[] args)
    {
        string[] tmpArray = new string[] { module };
        LoadAssetByModules(tmpArray, loadHandler, args);
    }

    /// <summary>
    /// 根据模块名读取该模块所依赖的资源, 不释放共享资源
    /// </summary>
    /// <param name="module"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadMoudleAssetAdditive(string module, LoadCallBack loadHandler, params object[] args)
    {
        string[] tmpArray = new string[] { module };
        LoadAssetByModulesAdditive(tmpArray, loadHandler, args);
    }

    /// <summary>
    /// 加载模块所依赖的资源, 不释放共享资源
    /// </summary>
    /// <param name="modules"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadAssetByModulesAdditive(string[] modules, LoadCallBack loadHandler, params object[] args)
    {
        if (modules == null || !COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            if (loadHandler != null)
            {
                loadHandler.Invoke(args);
            }
            return;
        }
        // Additive: modules already loaded stay cached whatever this list holds.
        AddDownloadQueue(modules, loadHandler, true, args);
    }

    /// <summary>
    /// 释放指定模块所使用的资源
    /// </summary>
    /// <param name="module"></param>
    public void UnloadModuleAsset(string module)
    {
        // Dropping the cache references first lets UnloadUnusedAssets free objects that nothing
        // else references.
        UnloadAsset(module);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 释放指定模块所使用的资源
    /// </summary>
    /// <param name="modules"></param>
    public void UnloadModulesAsset(string[] modules)
    {
        for (int i = 0; i < modules.Length; i++)
        {
            UnloadAsset(modules[i]);
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 释放所有模块资源
    /// </summary>
    public void UnloadAllAsset()
    {
        for (int i = 0; i < m_LoadedModuleList.Count; i++)
        {
            UnloadAsset(m_LoadedModuleList[i]);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 加载场景资源
    /// </summary>
    /// <param name="name">场景名称</param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    public void LoadScene(string name, LoadCallBack loadHandler, params object[] args)
    {
        // Not queued: the scene coroutine starts at once and can run alongside a module request
        // from Run.
        StartCoroutine(LoadSceneBundle(name, loadHandler, new object[0]));
    }

    #region private methods
    /// <summary>
    /// 添加下载任务
    /// </summary>
    /// <param name="modules"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    private void AddDownloadQueue(string[] modules, LoadCallBack loadHandler, bool additive, params object[] args)
    {
        // The handle is a struct, so the queue holds its own copy of these fields.
        DownloadHandle handle = new DownloadHandle();
        handle.module = modules;
        handle.callback = loadHandler;
        handle.additive = additive;
        handle.args = args;
        // Contains uses value equality on the struct, so only a request built from the same arrays
        // and an equal callback is skipped. The same module names passed in a new array are queued
        // again.
        if (!m_DownloadHandleQueue.Contains(handle))
        {
            m_DownloadHandleQueue.Enqueue(handle);
        }
    }

    /// <summary>
    /// 根据模块名满足条件要求的依赖AB资源
    /// </summary>
    /// <param name="modules"></param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    private IEnumerator LoadAssetByModules_Internal(string[] modules, LoadCallBack loadHandler, bool additive, params object[] args)
    {
        // Walks m_LoadedModuleList backwards because UnloadAsset removes entries from it. For
        // example, with loaded [A, B] and request [B], i=1 keeps B and i=0 unloads A without
        // shifting an unvisited entry.
        if (!additive)
        {
            //释放没有使用的资源
            for (int i = m_LoadedModuleList.Count - 1; i >= 0; i--)
            {
                bool isExist = false;
                for (int j = 0; j < modules.Length; j++)
                {
                    if (m_LoadedModuleList[i].Equals(modules[j]))
                    {
                        isExist = true;
                        break;
                    }
                }
                //当模块不存在的时候需要释放资源
                if (!isExist)
                {
                    UnloadAsset(m_LoadedModuleList[i]);
                }
            }
        }

        // Fills m_BundleDic with the bundles of modules not yet loaded, plus their dependency
        // chains.
        ColletAssetCount(modules);
        // Waits until every bundle in m_BundleDic has been downloaded and its assets cached.
        yield return StartCoroutine(LoadAsset());

        // Modules are marked loaded only after their bundles are done, so a later request skips
        // them in ColletAssetCount.
        for (int i = 0; i < modules.Length; i++)
        {
            if (!m_LoadedModuleList.Contains(modules[i]))
            {
                m_LoadedModuleList.Add(modules[i]);
            }
        }

        // Releases dependency bundles still held open; font bundles are left in place.
        ClearDic();

        //当资源加载完后，执行回调函数
        if (loadHandler != null)
        {
            loadHandler.Invoke(args);
        }
    }

    /// <summary>
    /// 加载AB资源和依赖资源
    /// </summary>
    /// <returns>The load asset.</returns>
    private IEnumerator LoadAsset()
    {
        // Iterates over a copy of the keys because WebLoadAssetBundle removes each bundle from
        // m_BundleDic, and changing a dictionary while enumerating it throws.
        foreach (string bundle in new List<string>(m_BundleDic.Keys))
        {
            yield return StartCoroutine(WebLoadAssetBundle(bundle));
        }
    }

    /// <summary>
    /// 加载AB包资源
    /// </summary>
    /// <param name="bundle">Bundle.</param>
    private IEnumerator WebLoadAssetBundle(string bundle)
    {
        // Downloads one bundle and caches its listed assets. It skips assets that are already
        // cached or whose type does not resolve. It then either holds the bundle open as a
        // dependency or unloads it.
        string assetName = string.Empty;
        // For a key such as UI/Main this requests UI/Main.unity3d under DownloadURL.
        string bundlePath = GetAssetPath(bundle);
        WWW www = new WWW(bundlePath);
        yield return www;

        // An empty list marks a bundle that was added only by AddDependencies.
        List<Asset> containAssets = m_BundleDic[bundle];
        //加载AB资源
        if (containAssets != null && containAssets.Count > 0)
        {
            //从AB包中读取各个AB资源，并将AB资源缓存到资源管理器
            for (int i = 0; i < containAssets.Count; i++)
            {
                // The cache key uses the asset's Name where the bundle key used Bundle;
                // UnloadAsset later removes entries by this same Path/Name key.
                assetName = GetAssetName(containAssets[i].Name, containAssets[i].Path);
                System.Type resType = GetResType(containAssets[i].AType);
                // Assets cached earlier, for example by another module, are not loaded again.
                if (!ResourcesManager.Instance.IsExsitRes(assetName) && resType != null)
                {
                    Object resObject = null;
                    // A single requested asset is read by name, falling back to mainAsset when the
                    // name is not found.
                    if (containAssets.Count == 1)
                    {
                        resObject = www.assetBundle.Load(containAssets[i].Name, resType);
                        if (resObject == null)
                        {
                            resObject = www.assetBundle.mainAsset;
                        }
                    }
                    else
                    {
                        resObject = www.assetBundle.Load(containAssets[i].Name, resType);
                    }
                    ResourcesManager.Instance.CacheResources(assetName, resObject);
                }
            }
            //判断AB资源是否是共享资源
            if (m_BundleDependenceDic.ContainsValue(bundle))
            {
                // Another bundle depends on this one, so it stays open through ReleaseDependence
                // even though its own assets are already cached.
                ReleaseDependence(bundle, www);
            }
            else
            {
                // Unload(false) frees the bundle data but keeps the objects just cached.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
        }
        else//如果不包含任何AB资源则可能此AB包是依赖包，判断是否需要进行保存到共享资源
        {
            ReleaseDependence(bundle, www);
        }
        //移除m_BundleDic已加载的AB包
        m_BundleDic.Remove(bundle);
        //释放个AB包所依赖的资源
        DisposeDependence(bundle);
        yield return null;
    }

    /// <summary>
    /// 释放所有依赖资源
    /// </summary>
    /// <param name="bundle"></param>
    /// <param name="www"></param>
    private void ReleaseDependence(string bundle, WWW www)
    {
        // Holds a downloaded bundle open for bundles loaded later. LoadAll loads its whole
        // content. Font bundles then go to m_FontDic, which nothing here clears, and other bundles
        // go to m_DependenceWWWDic until DisposeDependence or ClearDic unloads them.
        if (www == null)
        {
            return;
        }
        www.assetBundle.LoadAll();
        // Any bundle key containing the text Font counts as a font bundle.
        if (bundle.Contains("Font"))
        {
            if (!m_FontDic.ContainsKey(bundle))
            {
                m_FontDic.Add(bundle, www);
            }
            else if (m_FontDic[bundle] != www)
            {
                // A second download of a font bundle already held is dropped, and the held one is
                // kept.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
        }
        else if (!m_DependenceWWWDic.ContainsKey(bundle))
        {
            m_DependenceWWWDic.Add(bundle, www);
        }
    }

    /// <summary>
    /// 释放AB包所依赖的共享资源
    /// </summary>
    /// <param name="bundle"></param>
    private void DisposeDependence(string bundle)
    {
        // Runs after a bundle has been loaded and removed from m_BundleDic, and releases that
        // bundle's dependency once no pending bundle names the same one. Example: A and B both
        // depend on S; after A loads, B is still pending, so S stays open. When nothing is
        // pending, the early return leaves S for ClearDic.
        if (m_BundleDic.Count == 0 || m_DependenceWWWDic.Count == 0) return;

        string bundleNo = string.Empty;

        if (!m_BundleDependenceDic.ContainsKey(bundle))
        {
            return;
        }
        // A bundle held as a dependency itself keeps its own dependency open too.
        if (m_DependenceWWWDic.ContainsKey(bundle))
        {
            return;
        }
        bundleNo = m_BundleDependenceDic[bundle];
        foreach (string assetName in m_BundleDic.Keys)
        {
            if (!m_BundleDependenceDic.ContainsKey(assetName))
            {
                continue;
            }
            // Another pending bundle shares the dependency, so clearing bundleNo cancels the
            // release.
            if (bundleNo.Equals(m_BundleDependenceDic[assetName]))
            {
                bundleNo = string.Empty;
            }
        }
        if (string.IsNullOrEmpty(bundleNo))
        {
            return;
        }
        if (m_DependenceWWWDic.ContainsKey(bundleNo))
        {
            m_DependenceWWWDic[bundleNo].assetBundle.Unload(false);
            m_DependenceWWWDic[bundleNo].Dispose();
            m_DependenceWWWDic.Remove(bundleNo);
        }
    }

    /// <summary>
    /// 获取资源类型
    /// </summary>
    /// <param name="aType"></param>
    /// <returns></returns>
    private System.Type GetResType(string aType)
    {
        // Config types are short UnityEngine names: TextAsset becomes UnityEngine.TextAsset and is
        // looked up in the UnityEngine assembly. On failure, null is returned after logging, and
        // WebLoadAssetBundle then skips that asset.
        aType = "UnityEngine." + aType;
        System.Type resType = Types.GetType(aType, "UnityEngine");
        if (resType == null)
        {
            Debug.LogError("res type is error..." + aType);
        }
        return resType;
    }

    /// <summary>
    /// Called at the end of each module request. It forgets pending bundles and unloads every held
    /// dependency bundle with Unload(false), so objects already cached remain usable.
    /// </summary>
    private void ClearDic()
    {
        m_BundleDic.Clear();
        if (m_DependenceWWWDic.Count > 0)
        {
            foreach (string assetName in m_DependenceWWWDic.Keys)
            {
                m_DependenceWWWDic[assetName].assetBundle.Unload(false);
                m_DependenceWWWDic[assetName].Dispose();
            }
        }
        m_DependenceWWWDic.Clear();
    }

    /// <summary>
    /// 加载场景资源
    /// </summary>
    /// <param name="name">场景名称</param>
    /// <param name="loadHandler"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    private IEnumerator LoadSceneBundle(string name, LoadCallBack loadHandler, params object[] args)
    {
        // In bundle mode the scene's bundle is downloaded and kept open in m_CurrentSceneWWW
        // before LoadLevelAsync, which needs it open to find the scene by name.
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            // Requesting the current scene again skips the download and reloads the level from the
            // bundle already open.
            if (m_CurrentSceneName != name)
            {
                // The previous scene's bundle is released before the new one is fetched.
                if (m_CurrentSceneWWW != null)
                {
                    m_CurrentSceneWWW.assetBundle.Unload(false);
                    m_CurrentSceneWWW.Dispose();
                }
                string path = GetAssetPath(name, "Scene");
                m_CurrentSceneWWW = new WWW(path);
                yield return m_CurrentSceneWWW;
                m_CurrentSceneWWW.assetBundle.LoadAll();
                m_CurrentSceneName = name;
            }

            AsyncOperation async = Application.LoadLevelAsync(name);
            yield return async;
            //信息显示
            m_DownProgress = async.progress;
            if (UpdateProgressEvent != null)
            {
                UpdateProgressEvent.Invoke();
            }
        }
        else
        {
            AsyncOperation async = Application.LoadLevelAsync(name);
            yield return async;
        }
        // Runs in both modes once the level has loaded, freeing assets the old scene left
        // unreferenced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Debug.Log("Load Scene Finish..." + name);
        if (loadHandler != null)
        {
            loadHandler.Invoke(args);
        }
    }

    /// <summary>
    /// 卸载模块
    /// </summary>
    /// <param name="module"></param>
    private void UnloadAsset(string module)
    {
        // Drops the cache entry for every config asset of the module, using the Path/Name key from
        // WebLoadAssetBundle. An unknown module gets null from GetLoadAsset and is only taken off
        // the loaded list.
        List<Asset> loadAssets = GetLoadAsset(module);
        if (loadAssets != null && loadAssets.Count > 0)
        {
            for (int i = 0; i < loadAssets.Count; i++)
            {
                UnloadAssetBundle(loadAssets[i].Name, loadAssets[i].Path);
            }
            Debug.Log("Unload Module Finish: " + module);
        }
        if (m_LoadedModuleList.Contains(module))
        {
            m_LoadedModuleList.Remove(module);
        }
    }

    /// <summary>
    /// Passes the asset's Name and Path to ResourcesManager, which rebuilds the same Path/Name key
    /// used when caching.
    /// </summary>
    private void UnloadAssetBundle(string name, string path)
    {
        ResourcesManager.Instance.RemoveResource(name, path);
    }

    /// <summary>
    /// 获取资源名称
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    private string GetAssetName(string bundleName, string path)
    {
        // Builds keys as path, slash, name, so Config and LoadAsset give Config/LoadAsset.
        // ResourcesManager builds the same form, and both must stay in step for cache lookups to
        // match.
        string assetName = path + "/" + bundleName;
        assetName.ToLower();
        assetName.Replace(" ", string.Empty);
        return assetName;
    }

    /// <summary>
    /// 获取资源下载路径
    /// </summary>
    /// <param name="bundlePath"></param>
    /// <returns></returns>
    private string GetAssetPath(string bundlePath)
    {
        // Splits a Path/Bundle key at its last segment: UI/Main gives bundleName Main and path UI/
        // with its slash, while a key without a slash has an empty path. With IS_RES_MD5 set, only
        // the file name is hashed and the folder part is kept as is.
        string[] lsPath = bundlePath.Split('/');
        string bundleName = lsPath.Length > 1 ? lsPath[lsPath.Length - 1] : bundlePath;
        string path = lsPath.Length > 1 ? bundlePath.Substring(0, (bundlePath.Length - bundleName.Length)) : string.Empty;

        if (COMMDEF.IS_RES_MD5)
        {
            bundleName = GetMd5Code(bundleName);
        }
        //指定下载路径
        string assetPath = DownloadURL + "/" + path + bundleName + SUFFIX;
        return assetPath;
    }

    /// <summary>
    /// 获取资源下载路径
    /// </summary>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    private string GetAssetPath(string name, string path)
    {
        // Builds DownloadURL/path/name.unity3d, so Scene and Level1 give Scene/Level1.unity3d
        // under the download folder. With IS_RES_MD5 set, only the name is replaced by its hash.
        string bundlePath = string.Empty;

        if (COMMDEF.IS_RES_MD5)
        {
            name = GetMd5Code(name);
        }
        bundlePath = DownloadURL + "/" + path + "/" + name + SUFFIX;
        return bundlePath;
    }

    /// <summary>
    /// Groups the config assets of each requested module by their Path/Bundle key, so each bundle
    /// is downloaded once even when several assets or modules share it. Modules already loaded are
    /// skipped, and a module missing from the config is logged and skipped.
    /// </summary>
    private void ColletAssetCount(string[] modules)
    {
        string assetName = string.Empty;
        for (int i = 0; i < modules.Length; i++)
        {
            if (m_LoadedModuleList.Contains(modules[i]))
            {
                continue;
            }
            List<Asset> loadAssets = GetLoadAsset(modules[i]);
            if (loadAssets == null)
            {
                Debug.LogError(modules[i]);
                continue;
            }
            for (int j = 0; j < loadAssets.Count; j++)
            {
                assetName = GetAssetName(loadAssets[j].Bundle, loadAssets[j].Path);
                //处理依赖AB资源
                AddDependencies(assetName);
                if (!m_BundleDic.ContainsKey(assetName))
                {
                    m_BundleDic.Add(assetName, new List<Asset>());
                }
                // Contains compares Asset references, so the same config entry is not listed twice
                // for one bundle.
                if (!m_BundleDic[assetName].Contains(loadAssets[j]))
                {
                    m_BundleDic[assetName].Add(loadAssets[j]);
                }
            }
        }
        // The total counts dependency-only bundles as well.
        m_AssetTotalCount = m_BundleDic.Count;
        m_DownProgress = 0;
    }

    /// <summary>
    /// Recursively queues a bundle's dependency chain ahead of the bundle itself. Example: A
    /// depends on B and B on C. The call for A recurses into B and then C; C has no entry and
    /// returns, B adds C, and A adds B, while the caller adds A afterwards. Recursion stops at a
    /// bundle already in m_BundleDic.
    /// </summary>
    private void AddDependencies(string bundleNo)
    {
        if (m_BundleDic.ContainsKey(bundleNo))
        {
            return;
        }
        if (!m_BundleDependenceDic.ContainsKey(bundleNo))
        {
            return;
        }
        AddDependencies(m_BundleDependenceDic[bundleNo]);
        if (!m_BundleDic.ContainsKey(m_BundleDependenceDic[bundleNo]))
        {
            m_BundleDic.Add(m_BundleDependenceDic[bundleNo], new List<Asset>());
        }
    }

    /// <summary>
    /// 获取加密后的路径名
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private string GetMd5Code(string str)
    {
        // Turns a name into an MD5 hex string used as the bundle file name. Format X writes each
        // byte in uppercase with no leading zero for values below 16, so results can be shorter
        // than 32 characters.
        MD5 md5 = MD5.Create();
        byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
        string resultStr = string.Empty;
        for (int i = 0; i < result.Length; i++)
        {
            resultStr += result[i].ToString("X");
        }

        return resultStr;
    }

    /// <summary>
    /// Parses the config on the first call; in bundle mode LoadAssetData must have cached it before
    /// then. An unknown module returns null, which callers treat as nothing to load.
    /// </summary>
    public List<Asset> GetLoadAsset(string module)
    {
        if (m_LoadAssetDataDic == null)
        {
            ParserAssetData();
        }

        if (!m_LoadAssetDataDic.ContainsKey(module))
        {
            Debug.Log(module + " is not find : LoadAsset");
            return null;
        }

        return m_LoadAssetDataDic[module];
    }
    #endregion

    /// <summary>
    /// 解析XML数据，获取下载AB包数据
    /// </summary>
    public void ParserAssetData()
    {
        // Expects a LoadAsset root holding Assets with Asset elements and Dependencies with
        // Dependence elements; other elements and non-element nodes are ignored. Calling this
        // again replaces both dictionaries.
        XmlDocument XmlDoc = new XmlDocument();
        // With no resolver, DTDs and external entities are not fetched while parsing.
        XmlDoc.XmlResolver = null;
        // The config must be in the cache in bundle mode or under Resources/Config otherwise. If
        // not, LoadXMLAsset returns null and reading text throws.
        string xmlContent = ResourcesManager.Instance.LoadXMLAsset("LoadAsset", "Config").text;
        XmlDoc.LoadXml(xmlContent);

        m_LoadAssetDataDic = new Dictionary<string, List<Asset>>();
        m_BundleDependenceDic = new Dictionary<string, string>();

        XmlNode xn = XmlDoc.SelectSingleNode("LoadAsset");
        foreach (XmlNode childNode in xn.ChildNodes)
        {
            XmlElement xe = childNode as XmlElement;
            if (xe == null) continue;
            if (xe.Name == "Assets")
            {
                foreach (XmlNode grandChildNode in xe.ChildNodes)
                {
                    XmlElement el = grandChildNode as XmlElement;
                    if (el == null) continue;

                    if (el.Name == "Asset")
                    {
                        Asset loadAsset = new Asset();
                        loadAsset.Name = el.GetAttribute("Name");
                        loadAsset.AType = el.GetAttribute("AType");
                        loadAsset.Bundle = el.GetAttribute("Bundle");
                        loadAsset.Path = el.GetAttribute("Path");
                        loadAsset.Module = el.GetAttribute("Module");
                        // GetAttribute gives an empty string when Need is absent, and
                        // Convert.ToBoolean throws on anything but true or false in any letter
                        // case.
                        loadAsset.Need = System.Convert.ToBoolean(el.GetAttribute("Need"));
                        // Assets not marked Need are left out entirely, so no module loads them.
                        if (!loadAsset.Need)
                        {
                            continue;
                        }
                        if (!m_LoadAssetDataDic.ContainsKey(loadAsset.Module))
                        {
                            List<Asset> lsAssets = new List<Asset>();
                            m_LoadAssetDataDic.Add(loadAsset.Module, lsAssets);
                        }
                        m_LoadAssetDataDic[loadAsset.Module].Add(loadAsset);
                    }
                }
            }
            else if (xe.Name == "Dependencies")
            {
                foreach (XmlNode grandChildNode in xe.ChildNodes)
                {
                    XmlElement el = grandChildNode as XmlElement;
                    if (el == null) continue;

                    if (el.Name == "Dependence")
                    {
                        string assetName = el.GetAttribute("BundleID");
                        string dependenceAssetName = el.GetAttribute("DependenceID");

                        // A repeated BundleID keeps its first DependenceID.
                        if (!m_BundleDependenceDic.ContainsKey(assetName))
                        {
                            m_BundleDependenceDic.Add(assetName, dependenceAssetName);
                        }
                    }
                }
            }
        }
    }
}

/// <summary>
/// Data for one Asset element of the config: Bundle and Path locate the bundle file, Name and AType
/// pick the object inside it, and Module groups it for loading.
/// </summary>
public class Asset
{
    private int idField;
    private string nameField;
    private string aTypeField;
    private string pathField;
    private string bundleField;
    private string moduleField;
    private bool needField;


    public Asset()
    {
    }

    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    public string AType
    {
        get
        {
            return this.aTypeField;
        }
        set
        {
            this.aTypeField = value;
        }
    }


    public string Path
    {
        get
        {
            return this.pathField;
        }
        set
        {
            this.pathField = value;
        }
    }

    public string Bundle
    {
        get
        {
            return this.bundleField;
        }
        set
        {
            this.bundleField = value;
        }
    }

    public string Module
    {
        get
        {
            return this.moduleField;
        }
        set
        {
            this.moduleField = value;
        }
    }

    public bool Need
    {
        get
        {
            return this.needField;
        }
        set
        {
            this.needField = value;
        }
    }
}
