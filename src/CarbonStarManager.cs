/*
 * Holds the star ratings for every chapter and sub-level as received from the server, and answers
 * lookups by 1-based chapter and sub-level numbers. Awake runs Init, which registers
 * QueryCarbonStarsResp for message 45106 and creates the empty list, and only then publishes the
 * instance. SendCarbonStarsReq shows a connecting prompt and sends request 45105. A successful
 * reply replaces the whole list, building one row per chapter from digit strings with one
 * character per sub-level. Instance returns null until Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡星级
/// </summary>
public class CarbonStarManager : MonoBehaviour
{
	/// <summary>
	/// 关卡星级数据结构
	/// </summary>
    public struct StarData{
		/// <summary>
		/// Stars earned, one decimal digit taken from the server string.
		/// </summary>
		public int currentStarsInfo;
		/// <summary>
		/// Stars obtainable on the level, also one digit.
		/// </summary>
		public int maxStarsInfo;
	};
	
	/// <summary>
	/// Outer index is chapter number minus 1, inner index is sub-level number minus 1.
	/// </summary>
	private List<List<StarData>> m_CarbonStarsDataList;		///星级数据队列
	
	private static CarbonStarManager s_Instance = null;
	
	/// <summary>
	/// The empty null check does nothing, so callers get null before Awake.
	/// </summary>
	static internal CarbonStarManager Instance
	{ 
		get
		{
			if(null == s_Instance)
			{
			}
			return s_Instance;
		}

	}
	
	void Awake()
	{
		Init();
		s_Instance = this;
	}
	
	private void Init()
	{
		Client.NetMessageDispather.addEventListener(
			45106, new EventDispatchers.EventHandler(QueryCarbonStarsResp)); 
		
		m_CarbonStarsDataList = new List<List<StarData>>();
	}
	
	//返回指定战斗的星级数
	public List<StarData> QuerySubCarbon(int subCarbonIndex)
	{
		// The index is 1-based: chapter 3 reads element 2. Numbers above Count give a new empty
		// list rather than stored data.
		if(subCarbonIndex > m_CarbonStarsDataList.Count)
		{
			return new List<StarData>();
		}
		return m_CarbonStarsDataList[subCarbonIndex - 1];
	}
	
	/// <summary>
	/// Keeps the best result: stored 2 with starNum 1 stays 2, while starNum 3 becomes 3.
	/// Out-of-range numbers are ignored.
	/// </summary>
	public void StarNumPlusByCarbonIndex(int carbonIndex, int subCarbonIndex, int starNum)
	{
		if (carbonIndex <= m_CarbonStarsDataList.Count 
		    && subCarbonIndex <= m_CarbonStarsDataList[carbonIndex - 1].Count)
		{
			StarData starInfo = m_CarbonStarsDataList[carbonIndex - 1][subCarbonIndex - 1];
			if (starInfo.currentStarsInfo < starNum){
				starInfo.currentStarsInfo = starNum;
				// StarData is a struct, so the edited copy must be written back into the list.
				m_CarbonStarsDataList[carbonIndex - 1][subCarbonIndex - 1] = starInfo;
			}
		}
	}
	
	/// <summary>
	/// Returns 0 when either number is beyond the stored data.
	/// </summary>
	public int GetStarNumByCarbonIndex(int carbonIndex, int subCarbonIndex)
	{
		if (carbonIndex <= m_CarbonStarsDataList.Count 
		    && subCarbonIndex <= m_CarbonStarsDataList[carbonIndex - 1].Count)
		{
			StarData starInfo = m_CarbonStarsDataList[carbonIndex - 1][subCarbonIndex - 1];
			return starInfo.currentStarsInfo;
		}
		return 0;
	}
	
	public int GetMaxStarNumByCarbonIndex(int carbonIndex, int subCarbonIndex)
    {
        if (carbonIndex <= m_CarbonStarsDataList.Count 
		    && subCarbonIndex <= m_CarbonStarsDataList[carbonIndex - 1].Count)
        {
            StarData starInfo = m_CarbonStarsDataList[carbonIndex - 1][subCarbonIndex - 1];
            return starInfo.maxStarsInfo;
        }
        return 0;
    }
	
	public void SendCarbonStarsReq()
	{
		// The prompt stays up until QueryCarbonStarsResp hides it.
		PromptManager.Instance.ShowConnectToServer();
		NetUtils.Send(45105, true);
	}
	
	private void QueryCarbonStarsResp(int messageId, System.Object args)
	{
        PromptManager.Instance.HideConnectToServer();
        QueryCarbonStarsResp body = (QueryCarbonStarsResp)args;
        int result = body.getResult();
        // 1 means success; on any other code the stored stars stay as they were.
        if (result != 1)
        {
			SwitchLevel.Instance.HideLoading(true);
            // Code 10008 starts an auto login and leaves the star data untouched. Other errors
            // show the error and leave it untouched too.
            if (result == 10008)
            {
                Client.Instance().SendAutoLoginMessage();
                return;
            }
            else
            {
                PromptManager.Instance.Error(result);
                return;
            }
        }
        // Only a successful reply clears the list, and it is rebuilt completely.
        m_CarbonStarsDataList.Clear();
        for (int i = 0; i < body.getStarsInfoListSize(); i++ )
        {
			string currentStarsInfoList = (body.getStarsInfoList()[i] as CarbonStarsItemRe).getCurrentStarsInfo();
			string maxStarsInfoList = (body.getStarsInfoList()[i] as CarbonStarsItemRe).getMaxStarsInfo();
			// An empty max string falls back to the current string, so each level's maximum then
			// equals its earned stars.
			if(maxStarsInfoList.Length < 1){
				maxStarsInfoList = currentStarsInfoList;
			}
			List<StarData> starsList = new List<StarData>();
			// The current string sets the level count: current "3210" with max "3333" gives four
			// levels with 3, 2, 1, 0 stars out of 3.
			for(int j = 0; j < currentStarsInfoList.Length; j++)
			{
				// Subtracting '0' turns a digit character into its value, e.g. '2' becomes 2.
				int curStars = currentStarsInfoList[j] - '0';
				int maxStars = maxStarsInfoList[j] - '0';
				
				StarData star;
				star.currentStarsInfo = curStars;
				star.maxStarsInfo = maxStars;
				
				starsList.Add(star);
			}
			m_CarbonStarsDataList.Add(starsList);
		}
	}
}
