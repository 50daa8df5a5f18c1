/*
 * Level-up popup. A PushRoleLevelUpResp arrives through GetResp and is shown at once when the
 * popup sits at the root or under one of the parents Carbon1 to Carbon5; otherwise it is held
 * until Check asks for it. Init fills in before and after values and collects the cities whose
 * required level was just reached. When any exist, it clones one label per city and starts
 * ShowCity, which a second later raises an unlock layer over the popup. The background, Cancel and
 * Confirm handlers destroy the clones and hide the layers.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

public class RoleUpgrade : MonoBehaviour
{
    public UILabel level1;
    public UILabel level2;

    public UILabel strength1;
    public UILabel strength2;

    public UILabel strengthLimit1;
    public UILabel strengthLimit2;

    public UILabel levelLimit1;
    public UILabel levelLimit2;

    public GameObject City;
    public GameObject Label0;
    public GameObject go;
    public Transform bg;
    public GameObject commonBG;
    public GameObject unlockCity;
    public GameObject City0;
    public GameObject Guide;
    public GameObject CancleBtn;
    public GameObject ConfirmBtn;

    /// <summary>
    /// Response waiting to be shown; Init sets it back to null after using it.
    /// </summary>
    public PushRoleLevelUpResp mResp;
    /// <summary>
    /// Set by Check when no response is waiting, so the next GetResp outside the listed parents
    /// shows the popup.
    /// </summary>
    public bool result;
    /// <summary>
    /// Set in Awake, so Instance returns the last RoleUpgrade to wake.
    /// </summary>
    private static RoleUpgrade s_Instance = null;

    public static RoleUpgrade Instance
    {
        get
        {
            return s_Instance;
        }
    }

    /// <summary>
    /// Keys of the cities unlocked by the last level-up shown, in dictionary order.
    /// </summary>
    public List<string> l = new List<string>();

    /// <summary>
    /// True when the last level-up unlocked a city; Leave ignores background clicks while it is
    /// set.
    /// </summary>
    public bool newCity;

    void Awake()
    {
        s_Instance = this;
        UIEventListener.Get(commonBG).onClick = this.Leave;
        UIEventListener.Get(CancleBtn).onClick = this.Cancle;
        UIEventListener.Get(ConfirmBtn).onClick = this.Confirm;
    }

    private void Cancle(GameObject go)
    {
        // Reads the first unlocked city, so this needs at least one entry in l.
        string str = XMLManager.Instance.CityRequireLevelClass.mDicText[l[0]].userGuideEndStep;
        if (!string.IsNullOrEmpty(str))
        {
            // The guide steps are a comma list; parts that are not integers are skipped, and each
            // other part is marked as a step.
            string[] arr = str.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                int stepId = 0;
                bool ret = int.TryParse(arr[i], out stepId);
                if (ret)
                {
                    UserGuide.Instance.MarkAndUpdateStep((UserGuide.STEP)stepId);
                }
            }
        }
        // Only active children are destroyed, which the clones are set to be, so inactive children
        // under these parents are kept.
        for (int i = 0; i < this.unlockCity.transform.childCount; i++)
        {
            GameObject go1 = this.unlockCity.transform.GetChild(i).gameObject;
            if (go1.activeSelf)
            {
                GameObject.Destroy(go1);
            }
        }
        this.unlockCity.SetActive(false);
        // Depth -1 tells Leave that the unlock layer is closed.
        this.commonBG.GetComponent<UISprite>().depth = -1;
        for (int i = 0; i < this.Label0.transform.parent.childCount; i++)
        {
            GameObject go1 = this.Label0.transform.parent.GetChild(i).gameObject;
            if (go1.activeSelf)
            {
                GameObject.Destroy(go1);
            }
        }
        this.City.SetActive(false);
        this.go.SetActive(false);
    }

    private void Confirm(GameObject go)
    {
        // Confirm moves the guide into its unlock progress instead of marking the configured
        // steps, then closes the same way as Cancel.
        UserGuide.Instance.EnterUnlockFunctionProgress();
        for (int i = 0; i < this.unlockCity.transform.childCount; i++)
        {
            GameObject go1 = this.unlockCity.transform.GetChild(i).gameObject;
            if (go1.activeSelf)
            {
                GameObject.Destroy(go1);
            }
        }
        this.unlockCity.SetActive(false);
        this.commonBG.GetComponent<UISprite>().depth = -1;
        for (int i = 0; i < this.Label0.transform.parent.childCount; i++)
        {
            GameObject go1 = this.Label0.transform.parent.GetChild(i).gameObject;
            if (go1.activeSelf)
            {
                GameObject.Destroy(go1);
            }
        }
        this.City.SetActive(false);
        this.go.SetActive(false);
    }

    private void Leave(GameObject go)
    {
        // The non-short-circuit & is still true only when both sides hold.
        if (go.name.Contains("CommonBG") & newCity == false)
        {
            // Depth -1 means no unlock layer is up, so the whole popup closes. Depth 7, set by
            // ShowCity, means the click closes only the unlock layer and resets the depth.
            if (go.GetComponent<UISprite>().depth == -1)
            {
                for (int i = 0; i < this.Label0.transform.parent.childCount; i++)
                {
                    GameObject go1 = this.Label0.transform.parent.GetChild(i).gameObject;
                    if (go1.activeSelf)
                    {
                        GameObject.Destroy(go1);
                    }
                }
                this.City.SetActive(false);
                this.go.SetActive(false);
            }
            else
            {
                for (int i = 0; i < this.unlockCity.transform.childCount; i++)
                {
                    GameObject go1 = this.unlockCity.transform.GetChild(i).gameObject;
                    if (go1.activeSelf)
                    {
                        GameObject.Destroy(go1);
                    }
                }
                this.Guide.SetActive(false);
                this.unlockCity.SetActive(false);
                go.GetComponent<UISprite>().depth = -1;
            }
        }
    }

    public void GetResp(PushRoleLevelUpResp resp)
    {
        this.mResp = resp;
        if (this.transform.parent == null)
        {
            this.Init();
        }
        else if (this.transform.parent.name == "Carbon1")
        {
            this.Init();
        }
        else if (this.transform.parent.name == "Carbon2")
        {
            this.Init();
        }
        else if (this.transform.parent.name == "Carbon3")
        {
            this.Init();
        }
        else if (this.transform.parent.name == "Carbon4")
        {
            this.Init();
        }
        else if (this.transform.parent.name == "Carbon5")
        {
            this.Init();
        }
        else
        {
            if (this.result == true)
            {
                // The flag is consumed, so only one later response shows without another Check.
                this.result = false;
                this.Init();
            }
        }
    }

    public void Check()
    {
        if (this.mResp != null)
        {
            this.Init();
        }
        else
        {
            this.result = true;
        }
    }

    public void Init()
    {
        this.level1.text = "等级:  " + this.mResp.getRoleLevelBefore();
        this.level2.text = this.mResp.getRoleLevelCurrent().ToString();

        this.strength1.text = "体力:  " + this.mResp.getForceBeforeLevelUp();
        this.strength2.text = this.mResp.getForceAfterLevelUp().ToString();

        this.strengthLimit1.text = "体力上限:  " + this.mResp.getForceMaxBeforeLevelUp();
        this.strengthLimit2.text = this.mResp.getForceMaxAfterLevelUp().ToString();

        this.levelLimit1.text = "英雄等级上限:  " + this.mResp.getHeroMaxLevelBeforeLevelUp();
        this.levelLimit2.text = this.mResp.getHeroMaxLevelAfterLevelUp().ToString();

        if (this.l != null)
        {
            this.l.Clear();
            this.l = null;
        }
        this.l = new List<string>();
        foreach (string str1 in XMLManager.Instance.CityRequireLevelClass.mDicText.Keys)
        {
            int before = this.mResp.getRoleLevelBefore();
            int current = this.mResp.getRoleLevelCurrent();
            int require = XMLManager.Instance.CityRequireLevelClass.mDicText[str1].requireLevel;
            // A city counts when its required level is above the old level and at most the new
            // one: from level 9 to 11, requirements 10 and 11 qualify and 9 does not.
            if (require > before && require <= current)
            {
                this.l.Add(str1);
            }
        }

        if (this.l.Count == 0)
        {
            newCity = false;
            this.bg.localScale = new Vector3(580, 280, 1);
            this.City.SetActive(false);
        }
        else
        {
            newCity = true;
            // The background grows 40 units for each city beyond the first, so three cities give
            // 360 + 80 = 440; the two-argument Vector3 leaves z at 0.
            this.bg.localScale = new Vector3(580, 360 + 40 * (l.Count - 1));
            for (int i = 0; i < this.l.Count; i++)
            {
                GameObject go = Instantiate(this.Label0) as GameObject;
                go.name = "Label" + i;
                go.transform.parent = this.Label0.transform.parent;
                go.transform.localScale = new Vector3(30, 30, 1);
                // Every clone starts at the same spot; the grid repositions them on its next
                // update.
                go.transform.localPosition = new Vector3(-105, 0, 0);
                go.GetComponent<UILabel>().text = "解锁：" + XMLManager.Instance.CityRequireLevelClass.mDicText[this.l[i]].cityName;
                go.SetActive(true);
            }
            this.Label0.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            this.City.SetActive(true);
            StartCoroutine(this.ShowCity(l));
        }
        this.Guide.SetActive(false);
        this.go.SetActive(true);
        // Clearing the response means a later Check sets the flag again instead of showing the
        // same level-up twice.
        this.mResp = null;
    }

    public IEnumerator ShowCity(List<string> list)
    {
        // The unlock layer appears one second after the popup.
        yield return new WaitForSeconds(1);
        // Leave reads depth 7 as the sign that the unlock layer is open.
        this.commonBG.GetComponent<UISprite>().depth = 7;
        this.unlockCity.SetActive(true);
        // Index a stays 0, so one card is built, for the first city in the list, at y 0.
        int a = 0;
        {
            GameObject go = Instantiate(this.City0) as GameObject;
            go.name = "City" + a;
            go.transform.parent = this.City0.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, -270 * a);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject go1 = go.transform.GetChild(i).gameObject;
                if (go1.name == "Label")
                {
                    go1.GetComponent<UILabel>().text = "已解锁！" + XMLManager.Instance.CityRequireLevelClass.mDicText[list[a]].cityName;
                }
                else if (go1.name == "Sprite")
                {
                    go1.GetComponent<UISprite>().spriteName = XMLManager.Instance.CityRequireLevelClass.mDicText[list[a]].icon;
                }
            }
            go.SetActive(true);
        }
        this.unlockCity.GetComponent<UIGrid>().repositionNow = true;
        this.Guide.SetActive(true);
    }

    void OnDestroy()
    {
        level1 = null;
        level2 = null;

        strength1 = null;
        strength2 = null;

        strengthLimit1 = null;
        strengthLimit2 = null;

        levelLimit1 = null;
        levelLimit2 = null;

        City = null;
        Guide = null;
        Label0 = null;
        bg =null;
        commonBG = null;
        ConfirmBtn = null;
        CancleBtn = null;
        unlockCity = null;
        City0 = null;
        go = null;
        mResp =null;
        l = null;
        
    }

}
