/*
 * Keeps a name-keyed cache of objects loaded from asset bundles and serves config text and prefabs
 * either from that cache or, when COMMDEF.IS_ASSETBUNDLE_LOAD is off, straight from Resources.
 * Keys are built as path/name, the same form DownloadManager uses when caching, so lookups succeed
 * only for assets that manager has already loaded. The cache dictionary exists only in bundle
 * mode, and every method checks the flag before touching it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesManager
{
    private static ResourcesManager _Instance = null;

    //缓存加载资源（k:r:name v:object）
    private Dictionary<string, Object> m_ResourcesDic;

    public ResourcesManager()
    {
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            m_ResourcesDic = new Dictionary<string, Object>();
        }
    }

    /// <summary>
    /// Created lazily on first access as a plain object, not a scene component.
    /// </summary>
    public static ResourcesManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new ResourcesManager();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// 缓存资源
    /// </summary>
    /// <param name="name">资源名称</param>
    /// <param name="res">资源</param>
    public void CacheResources(string name, Object res)
    {
        if (!COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            Debug.LogWarning("Not AssetBundleLoad: is not needed to cache resources!");
            return;
        }
        // A second object under an existing key is not stored: the first stays and an error is
        // logged. Null objects are stored like any other.
        if (!m_ResourcesDic.ContainsKey(name))
        {
            m_ResourcesDic.Add(name, res);
        }
        else
        {
            Debug.LogError(name + " : has loaded...");
        }
    }

    /// <summary>
    /// 资源是否存在
    /// </summary>
    /// <param name="name">资源名称</param>
    /// <returns></returns>
    public bool IsExsitRes(string name)
    {
        if (!COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            Debug.LogWarning("Not AssetBundleLoad: is not needed to cache resources!");
            return false;
        }
        return m_ResourcesDic.ContainsKey(name);
    }

    /// <summary>
    /// 加载程序配置XmlAsset
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public TextAsset LoadConfigXML(string name)
    {
        return LoadXMLAsset(name, "Config");
    }

    /// <summary>
    /// 加载Xml资源
    /// </summary>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public TextAsset LoadXMLAsset(string name, string path)
    {
        TextAsset textAsset = null;

        // In bundle mode only the cache is checked, and a missing key returns null without a log.
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            string key = GetAssetName(name, path);

            if (m_ResourcesDic.ContainsKey(key))
            {
                textAsset = m_ResourcesDic[key] as TextAsset;
                return textAsset;
            }
        }
        else
        {
            // LoadXMLAsset with LoadAsset and Config loads the Resources path Config/LoadAsset.
            string textPath = path + "/" + name;
            textAsset = Resources.Load(textPath, typeof(TextAsset)) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogWarning("Load TextAsset: " + name + "is not find");
                return null;
            }
        }
        return textAsset;
    }

    /// <summary>
    /// 加载预设
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject LoadPrefab(string name, string path)
    {
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            string key = GetAssetName(name, path);

            // In bundle mode a prefab must already have been cached by a module load; there is no
            // fallback to Resources.
            if (m_ResourcesDic.ContainsKey(key))
            {
                return m_ResourcesDic[key] as GameObject;
            }
            else
            {
                Debug.LogError("Prefab " + name + " is NOT found in assetBundle");
                return null;
            }
        }
        else
        {
            string objPath = path + "/" + name;
            GameObject obj = Resources.Load(objPath, typeof(GameObject)) as GameObject;
            if (obj == null)
            {
                Debug.LogError("prefab is not exist: " + objPath);
            }
            return obj;
        }
    }

    /// <summary>
    /// 获取路径中的资源名称
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    private string GetAssetName(string bundleName, string path)
    {
        string assetName = path + "/" + bundleName;
        assetName.ToLower();
        assetName.Replace(" ", string.Empty);
        return assetName;
    }

    public void RemoveResource(string name, string path)
    {
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            string key = GetAssetName(name, path);

            if (m_ResourcesDic.ContainsKey(key))
            {
                // Only the cache reference goes; freeing the object is left to
                // Resources.UnloadUnusedAssets.
                m_ResourcesDic[key] = null;
                m_ResourcesDic.Remove(key);
            }
        }
    }
}
