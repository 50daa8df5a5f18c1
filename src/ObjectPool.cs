/*
 * Recycles GameObjects, keyed by the object's name. Awake publishes the static Instance and
 * creates the dictionary, so pool calls made before Awake fail. AddPool deactivates an object and
 * files it under go.name, trimming each list against a per-name limit from XMLManager. GetPool
 * reactivates the oldest entry and hands it out. manualClear destroys every pooled object but
 * leaves the pool usable; OnDestroy does the same and then discards the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several pools in a scene the last one to wake becomes
    /// Instance.
    /// </summary>
    private static ObjectPool _instance = null;
    internal static ObjectPool Instance
    {
        get { return _instance; }
    }
    private Dictionary<string, List<GameObject>> mPool;


    void Awake()
    {
        _instance = this;

        mPool = new Dictionary<string, List<GameObject>>();

    }

    /// <summary>
    /// Returns true only when the key exists and its list is non-null and non-empty. Callers check
    /// this first because GetPool reads index 0.
    /// </summary>
    public bool InPool(string path)
    {
        bool iss = false;
        if (mPool.ContainsKey(path) && mPool[path] != null && mPool[path].Count > 0)
        {
            iss = true;
        }
        return iss;
    }

    /// <summary>
    /// The key must equal the name the object had when it was added. SoldierItemModel names new
    /// models after _modelUrl for this reason.
    /// </summary>
    public GameObject GetPool(string path)
    {
        GameObject go = null;
        if (mPool.ContainsKey(path))
        {
            List<GameObject> goList = mPool[path];
            go = goList[0];
            goList.RemoveAt(0);
           
        }

        if (go != null)
        {
            go.SetActive(true);

        }
        return go;

    }

    public void AddPool(GameObject go)
    {
        //清理掉自身挂载的特效效果
        ParticleSystem ps = go.GetComponent<ParticleSystem>();
        if (ps != null)
        {
            ps.Clear();
        }
        go.SetActive(false);
        string go_Name = go.name;
        // The limit is looked up by name before the null check below, so it is read even when the
        // pool is gone.
        int poolCount = XMLManager.Instance.ObjectPoolXmlClass.GetObjectPoolCount(go_Name);
        List<GameObject> goList = null;
        if (mPool == null)
        {
            return;
        }
        if (mPool.ContainsKey(go_Name))
        {
            goList = mPool[go_Name];
            if (!goList.Contains(go))
            {
                goList.Add(go);
            }
            else
            {
                Debug.LogError("已经存在了" );
            }
            
        }
        else
        {
            goList = new List<GameObject>();
            goList.Add(go);

            mPool.Add(go_Name, goList);


        }

        // Trims once the list reaches the limit. With a limit of 3, the third add makes Count 3,
        // and the oldest inactive entry is removed and destroyed, leaving 2.
        if (goList.Count >= poolCount)
        {
            GameObject removeGo = goList[0];
            if (removeGo != null && removeGo.activeSelf == false)
            {
                goList.RemoveAt(0);
            }
            Destroy(removeGo);
        }

    }


    /// <summary>
    /// Empties every list, destroying each object, then clears the dictionary but keeps it for
    /// later AddPool calls.
    /// </summary>
    public void manualClear()
    {
		if (mPool == null) {
			return;
		}
        foreach (KeyValuePair<string, List<GameObject>> item in mPool)
        {
            List<GameObject> goList = item.Value;
            while (goList.Count > 0)
            {
                GameObject removeGo = goList[0];
                goList.RemoveAt(0);
                Destroy(removeGo);
                removeGo = null;
            }
        }
        mPool.Clear();

    }

    /// <summary>
    /// Sets mPool to null. After this, AddPool deactivates the object and then returns early
    /// without storing it.
    /// </summary>
    void OnDestroy()
    {
		if (mPool == null) {
			return;
		}
        foreach (KeyValuePair<string, List<GameObject>> item in mPool)
        {
            List<GameObject> goList = item.Value;
            while (goList.Count > 0)
            {
                GameObject removeGo = goList[0];
                goList.RemoveAt(0);

                Destroy(removeGo);
                removeGo = null;
            }

        }

        mPool.Clear();
        mPool = null;
        


    }

    void Update()
    {

    }


}
