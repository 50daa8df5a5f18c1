/*
 * On Start, registers handlers and then requests hero, troop, monster and stuff data from their
 * state singletons. Monster and stuff replies are copied into Client.Instance().Data. Hero replies
 * come through the callback passed with the request and refresh the same data store. OnDestroy
 * removes the handlers so the singletons stop calling into a destroyed component.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovieSceneDataService : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Handlers are registered before any request is sent, so the replies have a listener.
        RegisterEventHandler();
        RequestHeroInfos();
        RequestTroopInfos();
        RequestQueryMonsterInfo();
        RequestQueryStuffInfo();
    }

    /// <summary>
    /// 请求兵团信息
    /// </summary>
    private void RequestTroopInfos()
    {
        TroopGameState.Instance.SendRequest();
    }

    /// <summary>
    /// 请求英雄信息
    /// </summary>
    private void RequestHeroInfos()
    {
        // Also sends the carbon request from MainCityGameState, so it goes out together with the
        // hero request.
        HeroInfoState.Instance.SendHeroInfoMessage(0, GetHeroInfos);
        MainCityGameState.Instance.sendCarbon();
    }

    /// <summary>
    /// 接收英雄信息回应
    /// </summary>
    /// <param name="list"></param>
    private void GetHeroInfos(List<object> list)
    {
        Client.Instance().Data.RefreshHeroInfo(list);
        Debug.Log("[NetWork]-Hero infos refreshed at " + Time.frameCount);
    }

    private void RegisterEventHandler()
    {
        MonsterInfoState.Instance.AddEventHandler("Query", OnMonsterInfoUpdate);
        StuffInfoState.Instance.AddEventHandler("Query", OnStuffInfoUpdate);
    }

    private void UnRegisterEventHandler()
    {
        MonsterInfoState.Instance.RemoveEnventHandler("Query", OnMonsterInfoUpdate);
        StuffInfoState.Instance.RemoveEnventHandler("Query", OnStuffInfoUpdate);
    }

    private void RequestQueryMonsterInfo()
    {
        MonsterInfoState.Instance.SendRequest();
    }

    private void RequestQueryStuffInfo()
    {
        StuffInfoState.Instance.SendRequest();
    }

    private void OnMonsterInfoUpdate(object args)
    {
        // The reply's max size, next increment, next price and cost type are stored together with
        // the monster list in one call.
        QueryMonsterStockInfoResp resp = args as QueryMonsterStockInfoResp;
        List<object> list = resp.getMonsterList();
        Client.Instance().Data.RefreshMonsterInfo(resp.getMaxSize(), resp.getNextIncrement(), resp.getNextPrice(), resp.getCostType(), list);
    }

    private void OnStuffInfoUpdate(object args)
    {
        QueryStuffInfoResp resp = args as QueryStuffInfoResp;
        List<object> list = resp.getStuffList();
        Client.Instance().Data.RefreshStuffInfo(list);
    }

    void OnDestroy()
    {
        UnRegisterEventHandler();
        HeroInfoState.Instance.RemoveHeroInfoRespEnventHandler(GetHeroInfos);
    }
}
