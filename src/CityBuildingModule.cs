/*
 * Keeps an unlock state for six named city buildings and moves it forward as the role's level
 * changes. Init runs once, on the first Enter. It creates the fixed entries, fills each from the
 * city level config, subscribes UpdateRoleData to role data changes and runs it once right away.
 * UpdateRoleData passes the new level and the last level seen to UpdateRoleInfo, then stores the
 * new level. GetCityBuildingInfo and SetBuildingState need Init to have run, since mCityInfo is
 * created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityBuildingModule : CommonModule
{
    private bool mHasInited = false;
    /// <summary>
    /// Stays -1 until the first update, which sets it to the current level so that first call
    /// compares two equal levels.
    /// </summary>
    public int mCurrentLevel = -1;
    //名字-CityInfo
    public Dictionary<string, CityInfo> mCityInfo;

    protected override void Enter()
    {
        Init();
    }

    protected override void Exist()
    {

    }

    public override void End()
    {
        RoleDataService.Instance.m_UpdateRoleData -= UpdateRoleData;
    }

    private void Init()
    {
        if (!mHasInited)
        {
            mHasInited = true;
            mCityInfo = new Dictionary<string, CityInfo>();
            mCityInfo.Add("yishiting", new CityInfo());
            mCityInfo.Add("diaoxiang", new CityInfo());
            mCityInfo.Add("jiangying", new CityInfo());
            mCityInfo.Add("shaota", new CityInfo());
            mCityInfo.Add("tushuguan", new CityInfo());
            mCityInfo.Add("zhandoufuben", new CityInfo());
            InitDicFromXML();
            RoleDataService.Instance.m_UpdateRoleData += UpdateRoleData;
            // The states start from the role's level now, not from its next change.
            UpdateRoleData();
        }
    }

    private void InitDicFromXML()
    {
        CityRequireLevelXmlVO xmlClaz = XMLManager.getInstance().CityRequireLevelClass;
        if (xmlClaz == null)
        {
            // Without the config, entries keep need level 0 and state 0, so the first update sets
            // each of them to 2 for any role level of at least 0.
            return;
        }
        foreach (string city in mCityInfo.Keys)
        {
            CityLevelData xmlData = xmlClaz.GetCityLevelData(city);
            CityInfo cityInfo = new CityInfo(xmlData);
            // CopyItem also copies mCityState, which the config constructor leaves at 0.
            mCityInfo[city].CopyItem(cityInfo);
        }
    }

    private void UpdateRoleData()
    {
        if (this != null)
        {
            int userLevel = RoleDataService.Instance.M_RoleData.m_Level;
            if (mCurrentLevel == -1)
            {
                mCurrentLevel = userLevel;
            }
            UpdateRoleInfo(userLevel, mCurrentLevel);
            mCurrentLevel = userLevel;
        }
    }

    /// <summary>
    /// State 2 is never changed here. A level rise that meets mNeedLevel sets 1, and an update at
    /// an unchanged level that meets it sets 2. Example with need level 10: starting at level 12
    /// gives 2 at once. Starting at 8 gives nothing, a rise to 10 gives 1, and the next update
    /// still at 10 gives 2.
    /// </summary>
    private void UpdateRoleInfo(int desireLevel, int currentLevel)
    {
        foreach (KeyValuePair<string, CityInfo> item in mCityInfo)
        {
            if (item.Value.mCityState != 2)
            {
                if (desireLevel > currentLevel && desireLevel >= item.Value.mNeedLevel)
                {
                    item.Value.mCityState = 1;
                }
                if (desireLevel == currentLevel && desireLevel >= item.Value.mNeedLevel)
                {
                    item.Value.mCityState = 2;
                }
            }

        }
    }

    public void EnterState()
    {
        Enter();
    }

    /// <summary>
    /// Unknown names are logged and return null.
    /// </summary>
    public CityInfo GetCityBuildingInfo(string buildingName)
    {
        CityInfo res = null;
        if (!mCityInfo.ContainsKey(buildingName))
        {
            Debug.LogError("no key:" + buildingName);
        }
        else
        {
            res = mCityInfo[buildingName];
        }
        return res;
    }

    public void SetBuildingState(string buildingName, int buildingState)
    {
        if (!mCityInfo.ContainsKey(buildingName))
        {
            Debug.LogError("no key:" + buildingName);
        }
        else
        {
            mCityInfo[buildingName].mCityState = buildingState;
        }
    }

}

public class CityInfo
{
    public string mCityName;
    public int mCityState;
    public int mNeedLevel;
    public string mTip;
    public string mPrfabName;

    public CityInfo()
    {
    }

    public CityInfo(CityLevelData levelData)
    {
        mCityName = levelData.cityName;
        mNeedLevel = levelData.requireLevel;
        string tip = LocalizationManager.Instance.GetLocText(levelData.tips);
        mPrfabName = levelData.prefabName;
        mTip = tip;
    }

    public void CopyItem(CityInfo info)
    {
        mCityName = info.mCityName;
        mCityState = info.mCityState;
        mNeedLevel = info.mNeedLevel;
        mTip = info.mTip;
        mPrfabName = info.mPrfabName;
    }
}
