/*
 * Plays the commander's ultimate-skill cutscene and queues further requests while one is showing.
 * A show pauses the game, sets DDPLogic's mBigShow and flies the hero sprite through three
 * waypoints with CTween. It then holds for about 20 frames, fades the black background, resumes
 * play, and fires the skill through FightDataService with the values stored by setPro. After a 0.5
 * second gap the next queued hero number is shown, first in first out, or mBigShow is cleared if
 * none remain. m_this is null until Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowBigSkill : MonoBehaviour
{
    /// <summary>
	/// 展示指挥官大招（英雄大招）
	/// 策划资料的飞行次数与角度
	/// </summary>
    public static ShowBigSkill m_this;
    public UISprite Hero;
    public GameObject BlackBG;
    public GameObject AniBG;
    Vector3 mStartVector;
    List<Vector3> mVectors;
    List<int> mDurations;
    int mVerctorIndex;
    long _skillNo;
    Vector3 _point;

    private bool isOK = true ;
    
    private List<string> listStr = new List<string>();

    void Start()
    {
        m_this = this;
        // Waypoints pair with durations by index. Leg one crosses 1000 units in 20 frames, 50 per
        // frame; the next legs move 200 and 100 units, both at 20 per frame.
        mStartVector = new Vector3(750f, 75f, -30f);
        mVectors = new List<Vector3>();
        mVectors.Add(new Vector3(-250f, 75f, -30f));
        mVectors.Add(new Vector3(-50f, 75f, -30f));
        mVectors.Add(new Vector3(-150f, 75f, -30f));

        mDurations = new List<int>();
        mDurations.Add(20);
        mDurations.Add(10);
        mDurations.Add(5);

        ShowBigSkillNum = 0;
    }
	

	// 获取士兵ID
	private int getID(string type)
	{
		int len = Client.Instance().Data.OutHeroInfoList.Count;
		for(int i = 0;i < len ; i++)
		{
			QueryHeroInfoRe itemData = Client.Instance().Data.OutHeroInfoList[i];
			int soldierNo = itemData.getSoldierNo();
			int soldierLv = GetLevel(itemData.getSoldierNo());
			// The trailing underscore stops soldier 3 from matching a type that contains
			// Soldier_31_. A match whose hero is missing from HeroDict throws, and no match
			// returns 0.
			string soldierStr = "Soldier_" + soldierNo + "_" ;
			if( type.Contains(soldierStr) )
			{
				HeroItemData tempHeroItemData = XMLManager.getInstance().HeroXmlVOClass.HeroDict[itemData.getHeroNo().ToString()];
				return int.Parse(tempHeroItemData.iconNo);
			}
			
		}
		return 0;
		
	}
	
	/// <summary>
	/// 获取级别
	/// </summary>
	/// <param name="value">士兵寸度编号</param>
	/// <returns></returns>
	private int GetLevel(int value)
	{
		int len = Client.Instance().Data.SoldierReList.Count;
		for (int i = 0; i < len; i++)
		{
			QuerySoldierRe temp = Client.Instance().Data.SoldierReList[i];
			if (value == temp.getNo())
			{
				return temp.getLevel();
			}
		}
		// Returns 0 when the soldier number is not in SoldierReList.
		return 0;
	}

    void HideAll()
    {
        Hero.gameObject.SetActive(false);
        BlackBG.SetActive(false);
        AniBG.SetActive(false);
    }

    string _heroId = string.Empty;

    Vector3 Local = Vector3.one;

    public short ShowBigSkillNum = 0;

    public void showBigSkill(string heroNo)
    {
        // isOK is false from the start of a show until its fade ends, so requests made in between
        // go to listStr.
        if (isOK)
        {
            ShowBigSkillNum++;
            mVerctorIndex = 0;
            BlackBG.SetActive(true);
            DDPLogic.s_Instance.mBigShow = true;
            isOK = false;


            HeroResData itemdata = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(heroNo);
            string heroResPK = itemdata.FIPSN;
            UIAtlas luanRuAtlas = FightPreloadManager.Instance.GetLuanruAtlas(heroResPK);
            this.Hero.atlas = luanRuAtlas;
            this.Hero.spriteName = heroResPK;
            // The scale is saved before x is widened by 30, and restored after the last leg.
            this.Local = this.Hero.transform.localScale;
            this.Hero.transform.localScale += new Vector3(30, 0, 0);
            BlackBG.SetActive(true);

            FightSoundManager.Instance.PlaySound(itemdata.BigSkillSound, 0);

            // Pauses only if not already paused. The fade handler resumes only if the game is
            // paused.
            if (!PauseManager.Instance.Paused)
            {
                PauseManager.Instance.Pause();
            }
            paramNo = heroNo;
            AniBG.SetActive(true);
            this.Hero.gameObject.SetActive(true);
            this.Hero.transform.localPosition = mStartVector;
            MoveCTween();
        }
        else {
            listStr.Add(heroNo);
        }
        
    }

    void MoveCTween()
    {
        CTween ct = Hero.gameObject.GetComponent<CTween>();
        ct.MoveTo(mVectors[mVerctorIndex], mDurations[mVerctorIndex], null);
        // One listener is added per leg and removed in its handler, so each completion advances
        // exactly one leg.
        ct.AddEventListener(CTween.Event_CTweenComplete, OnCTweenMoveDispatch);
        ct.StartTween();
    }

    /// <summary>
    /// 动画播发完成执行函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="ca"></param>
    void OnCTweenMoveDispatch(object sender, ClientEventArgs ca)
    {
        var ct = sender as CTween;
        ct.RemoveEventListener(CTween.Event_CTweenComplete, OnCTweenMoveDispatch);
        mVerctorIndex++;
        if (mVerctorIndex >= 3)
        {
            Hero.transform.localScale = Local;
            onBigSkillCom();
        }
        else
        {
            MoveCTween();
        }
    }

    bool paused = false;
    string paramNo;
    int pauseIndex;

    void onBigSkillCom()
    {
        paused = true;
        pauseIndex = 0;        
    }


    void Update()
    {
        if (paused)
        {
            // Counts 20 frames, then starts the fade on the next one.
            if (pauseIndex < 20)
            {
                pauseIndex++;
            }
            else
            {
                paused = false;
                pauseIndex = 0;
                HideBlack();
            }
        }
    }


    

    void HideBlack()
    {
        
        CTween cb = BlackBG.GetComponent<CTween>();
        // Steps alpha by 1/12 per frame toward 1, starting from the sprite's current alpha.
        cb.AlphaTo(0, 1, 12, null);
        cb.AddEventListener(CTween.Event_CTweenComplete, OnCTweenAlphaDispatch1);
        cb.StartTween();

    }
    void OnCTweenAlphaDispatch1(object sender, ClientEventArgs ca)
    {
        var ct = sender as CTween;
        ct.RemoveEventListener(CTween.Event_CTweenComplete, OnCTweenAlphaDispatch1);

        BlackBG.SetActive(false);

        if (PauseManager.Instance.Paused)
        {
            PauseManager.Instance.Play();
        }

        // Uses the single set of values from setPro as they stand when this fade ends, so each
        // queued show uses whatever was stored last.
        FightDataService.Instance.freeHeroSkill(_heroId, _skillNo,_point, mSupportSkill);

        isOK = true;

        StartCoroutine(Next());
    }



    IEnumerator Next()
    {
        HideAll();
        // HideAll runs before the 0.5 second gap, and the next queued show starts after it.
        yield return new WaitForSeconds(0.5f);

        if (listStr.Count > 0)
        {
            string heroNo = listStr[0];
            listStr.RemoveAt(0);
            showBigSkill(heroNo);
        }
        else {
            DDPLogic.s_Instance.mBigShow = false;
        }
        
    }

    void OnDestroy()
    {
        ShowBigSkillNum = 0;
        listStr.Clear();
        listStr = null;
        m_this = null;
        Hero = null;
        BlackBG = null;
        AniBG = null;
    }
    public void setPro(string heroId, long skillNo, Vector3 point, bool supportSkill)
    {
        _heroId = heroId;
        _skillNo = skillNo;
        _point = point;
        mSupportSkill = supportSkill;
    }

    public bool mSupportSkill ;
}
