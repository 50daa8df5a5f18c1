/*
 * Shows short-lived floating labels and HP numbers at world positions, reusing pooled objects.
 * Each Show method asks ObjectPool for an object under a fixed name key, or instantiates its
 * prefab and gives it that same name. It then parents the object under this manager and places it.
 * Labels are tweened by InitPos up and toward -z, and when the tween ends Des returns them to the
 * pool. ShowNum uses the same pooling for FlyingNumPrefab and hands the number to HPControl, which
 * returns the object to the pool itself.
 */
using UnityEngine;

public class HPManager : MonoBehaviour
{
	
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one reached through Instance.
    /// </summary>
    public static HPManager Instance = null;
    public GameObject FlyingNumPrefab;
    public GameObject HPMPBarPrefab;
    /// <summary>
    /// Pool key and object name shared by every flying number.
    /// </summary>
    string mNameStr = "HPControlPrefab/FlyingNum";

    public GameObject FKZD;
    public GameObject FS;
    public GameObject GD;
    public GameObject MISS;
    public GameObject SX;
    public GameObject WD;
    public GameObject ZD;
    public GameObject JS;
    public GameObject NQ1;
    public GameObject NQ2;
    public GameObject Yanyang;

	
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Every label Show method repeats this pooling pattern with its own key and prefab; only the
    /// key, prefab and tween time differ.
    /// </summary>
    public void ShowFKZD(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/FKZD";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            // New instances are activated and named after the key, the same key later used with
            // InPool and GetPool.
            _Go = Instantiate(FKZD) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        // Position is set in world space after parenting, so the label appears exactly at pos.
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowFS(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/FS";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(FS) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowGD(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/GD";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(GD) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowMISS(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/MISS";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(MISS) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowSX(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/SX";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(SX) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowWD(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/WD";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(WD) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }
    public void ShowYanYang(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/Yanyang";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(Yanyang) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowZD(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/ZD";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(ZD) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowJS(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/JS";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(JS) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos);
    }

    public void ShowNQ1(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/NQ1";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(NQ1) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        // NQ1 and NQ2 tween for 1 second instead of the 0.5 s default.
        InitPos(_Go, pos, 1);
    }
    public void ShowNQ2(Vector3 pos)
    {
        GameObject _Go = null;
        string _Name = "HpManager/NQ2";
        if (ObjectPool.Instance.InPool(_Name))
        {
            _Go = ObjectPool.Instance.GetPool(_Name);
        }
        else
        {
            _Go = Instantiate(NQ2) as GameObject;
            _Go.SetActive(true);
            _Go.name = _Name;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        InitPos(_Go, pos, 1);
    }


    void InitPos(GameObject go, Vector3 pos, float time = 0.5f)
    {
        

        // The -40 on z affects only the end point; the object starts at pos, so (10,20,0) moves to
        // (10,70,-40).
        pos += new Vector3(0, 0, -40);

        Vector3 _EndPos = new Vector3(pos.x, pos.y + 50, pos.z);

        // On completion iTween calls Des on this manager with the label as the parameter.
        iTween.MoveTo(go, iTween.Hash("time", time, "position", _EndPos, "oncompletetarget", gameObject, "oncompleteparams", go, "oncomplete", "Des", "easeType", iTween.EaseType.easeInOutExpo));
    }

    /// <summary>
    /// Stops any running tween on the label before returning it to ObjectPool.
    /// </summary>
    public void Des(GameObject go)
    {
        iTween.Stop(go);
        ObjectPool.Instance.AddPool(go);
    }

    public void ShowNum(int num, Vector3 pos, bool isHero = false)
    {
        GameObject _Go = null;
        if (ObjectPool.Instance.InPool(mNameStr))
        {
            _Go = ObjectPool.Instance.GetPool(mNameStr);
        }
        else
        {
            _Go = Instantiate(FlyingNumPrefab) as GameObject;
            _Go.SetActive(true);
            _Go.name = mNameStr;
        }
        _Go.transform.parent = transform;
        _Go.transform.position = pos;
        // Assigning transform.parent keeps world scale by changing localScale, so the scale is
        // reset to one here.
        _Go.transform.localScale = Vector3.one;
        // Hero damage and healing use different sprite prefixes in HPControl, which also schedules
        // the number's own return to the pool.
        _Go.GetComponent<HPControl>().InitWithNum(num, isHero);
    }
    void OnDestroy()
    {
        FlyingNumPrefab = null;
        HPMPBarPrefab = null;
        FKZD = null;
        FS = null;
        GD = null;
        MISS = null;
        SX = null;
        WD = null;
        ZD = null;
        NQ1 = null;
        NQ2 = null;
        Instance = null;
    }
}
