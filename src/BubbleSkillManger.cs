/*
 * Scene singleton that keeps a static list of live Bubble objects, which other code adds and
 * removes. It can hide them all, or make every hero icon under a fixed UI path send its skill at
 * once. The list exists only between Awake and OnDestroy, so adding, removing or hiding outside
 * that window throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleSkillManger : MonoBehaviour
{
    private static BubbleSkillManger s_Instance = null;
    public static BubbleSkillManger Instance
    {
        get
        {
            return s_Instance;
        }
    }

    public GameObject mBubbleRoot;

    HeroIconController[] mbubbleAry = null;



    private static List<Bubble> mCurrentBubbleList;
    public static List<Bubble> MCurrentBubbleList
    {
        get
        {
            return mCurrentBubbleList;
        }
    }

    void Awake()
    {
        s_Instance = this;
        mCurrentBubbleList = new List<Bubble>();

    }
    public void HideAllBubbles()
    {
        foreach (Bubble bubble in mCurrentBubbleList)
        {
            bubble.gameObject.SetActive(false);
        }
    }

    public void ForceMakeBubbles()
    {
        if (mBubbleRoot == null || mbubbleAry == null)
        {
            // The root and its HeroIconController children are found by scene path once and then
            // cached for later calls.
            mBubbleRoot = GameObject.Find("HeroInCenter/Anchor/Panel/ControlClass/AnchorCenter/ROOT/FightBottomItem");
             mbubbleAry = (HeroIconController[])mBubbleRoot.GetComponentsInChildren<HeroIconController>();
        }
        for (int i = 0; i < mbubbleAry.Length; i++)
        {
            mbubbleAry[i].ForceSendSkill();

        }
    }

    public void AddBubbleToList(Bubble bubble)
    {
        mCurrentBubbleList.Add(bubble);
    }

    public void RemoveBubbleFromList(Bubble bubble)
    {
        mCurrentBubbleList.Remove(bubble);
    }

    void OnDestroy()
    {
        if (mCurrentBubbleList != null)
        {
            mCurrentBubbleList.Clear();
            mCurrentBubbleList = null;
            s_Instance = null;
        }
        
    }

}
