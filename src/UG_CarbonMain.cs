using UnityEngine;

/// <summary>
/// Chapter-map tutorial: scene 1 of the tutorial tables. Its checkpoints are checked in table order
/// when the chapter map opens.
/// </summary>
public class UG_CarbonMain : UG_Base
{
    void Awake()
    {
        curSceneId = 1;
    }

    void OnDestroy()
    {
        ClearReference();
    }

    public void CheckAndShowIfNeedInMainCarbon()
    {
        foreach (UGCheckPointsData checkPoint in XMLManager.Instance.UserGuideTriggerXmlClass.UGStateTriggerDict[curSceneId].Values)
        {
            CheckTriggerState(checkPoint);
        }
    }
}
