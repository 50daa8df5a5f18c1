/*
 * Runs soldier skill effects during a fight, plus a separate vampire heal effect. UpdateSkill
 * takes queued skill entries one at a time, and fiveSoldierSkill hands each skill to an effect
 * singleton chosen by its numeric type; those handlers pool the soldier and call UpdateSkill again
 * when they finish. iTween calls the oncomplete callbacks here by method name with a packed
 * parameter list, so each sender's packing order must match its callback's unpacking order. Other
 * classes reach this manager through s_Instance, which is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoldierEffectManager : MonoBehaviour
{
    private const string m_ModelAtlas = "FightSoldier/";
	
	public GameObject _soldierPar ;
	bool isOK;
    public static SoldierEffectManager s_Instance;
	/// <summary>
	/// Pending skill requests, consumed from the front by UpdateSkill; each entry holds attack,
	/// skill type, parent, no and hero ID at indices 0 to 4.
	/// </summary>
	List<ArrayList> listArr = new List<ArrayList>();
	
	/// <summary>
	/// Lists of GameObjects grouped by a path-point key; setPathPro adds to it and clearPathPro
	/// removes from it.
	/// </summary>
	public Dictionary<string ,List<GameObject>> bufGameObj = new  Dictionary<string, List<GameObject>>();

    private void Awake()
    {
        s_Instance = this;
    }

    public void callSoldier(int _attack,string skillType, GameObject soldierPar, string no , int heroID)
    {
    }
	
	
	private IEnumerator Path1ModelTime(GameObject sodlierModel ,FiveEvenSkillData fiveSkillData,int attack,float  time,int heroID)
	{
		
		yield return new WaitForSeconds(time);
		
		fiveSoldierSkill(sodlierModel ,fiveSkillData,attack, heroID);
	}
	

	/// <summary>
	/// Routes a skill by its Type. Types 1, 2, 8 and 9 go to effect1; 3, 6, 7, 10, 11, 12 and 14 go
	/// to effect3 with the hero ID; 4, 5 and 13 go to effect4, effect5 and effect2. The type is
	/// passed on so a shared handler can branch on it, and any other type does nothing. Each
	/// handler is reached through its static s_Instance, so it must already be in the scene.
	/// </summary>
	public void fiveSoldierSkill(GameObject sodlierModel ,FiveEvenSkillData fiveSkillData,int attack, int heroID)
	{	
		switch(fiveSkillData.Type)
		{
			case 1:
				effect1.s_Instance.init(sodlierModel ,fiveSkillData,attack,1);
				break;
			case 2:
				effect1.s_Instance.init(sodlierModel ,fiveSkillData,attack,2);
				break;
			case 3:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,3, heroID);
				break;
			case 4:
			
				effect4.s_Instance.init(sodlierModel ,fiveSkillData,attack,4);
				break;
			case 5:
				effect5.s_Instance.init(sodlierModel ,fiveSkillData,attack,5);
				break;
			case 6:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,6, heroID);
				break;
			case 7:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,7, heroID);
				break;
			case 8:
				
				effect1.s_Instance.init(sodlierModel ,fiveSkillData,attack,8);
				break;
			case 9:
				effect1.s_Instance.init(sodlierModel ,fiveSkillData,attack,9);
				break;
			case 10:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,10, heroID);
				break;
			case 11:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,11, heroID);
				break;
			case 12:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,12, heroID);
				break;
			case 13:
				effect2.s_Instance.init(sodlierModel ,fiveSkillData,attack,13);
				break;
			case 14:
				effect3.s_Instance.init(sodlierModel ,fiveSkillData,attack,14, heroID);
				break;
		}
	}
	
	/// <summary>
	/// Moves the soldier to a random enemy's model in half a second. The ArrayList order (position,
	/// soldier, skill data, attack, row, column) is the order onMoveAim reads back.
	/// </summary>
	void playerEffe1(GameObject sodlierModel ,FiveEvenSkillData fiveSkillData,int attack)
	{
		ArrayList arrList = new ArrayList();
		
		
		EnemyItemModel item =  EnemyItemManager.m_Instence.randomAimPoint();
		Vector3 ap = item.m_Model.transform.position;
		arrList.Add(ap);
		arrList.Add(sodlierModel);
		arrList.Add(fiveSkillData);
		arrList.Add(attack);
		arrList.Add(item._row);
		arrList.Add(item._col);
		
		iTween.MoveTo(sodlierModel,iTween.Hash("time",0.5f,"position" ,ap, "oncomplete","onMoveAim","oncompletetarget",gameObject,"oncompleteparams",arrList,"easeType", iTween.EaseType.linear));
		
	
	}
	private void onMoveAim( ArrayList  arrList)
	{
		Vector3 ap = (Vector3)arrList[0];
		GameObject sodlierModel = (GameObject)arrList[1];
		FiveEvenSkillData fiveSkillData = (FiveEvenSkillData)arrList[2];
		int attack = (int)arrList[3];
		int _row = (int)arrList[4];
		int _col = (int)arrList[5];
		ClearModel(sodlierModel);
		
		// int.Parse throws if Path2True is not a whole number. Only 1 spawns a hit effect; for any
		// other value the soldier has just been pooled.
		int path2True = int.Parse(fiveSkillData.Path2True);
		switch(path2True)
		{
			case 1:
				 GameObject effe1 = orderEffect(ap,fiveSkillData.Path2);
				
				 effe1.GetComponent<SoldierEffectHpManager>().init(attack,fiveSkillData,_row,_col);
				break;
			
		}
	}
	
	/// <summary>
	/// Returns an effect for url placed at point, reusing a pooled one when InPool finds the path.
	/// A pooled object is only moved and reactivated, so it keeps its first setup. A new one is
	/// created under _soldierPar and named after the path, which is the same string later passed to
	/// InPool. It gets a Soldier2D with one 'skill' frame entry and a SoldierEffectHpManager, which
	/// onMoveAim looks up. Both branches then play 'skill'.
	/// </summary>
	GameObject orderEffect(Vector3 point,string url)
	{
		
		string path = url;
		
		Soldier2D soldier2d;
        float time = 1f;
		GameObject go ;
		
		if (ObjectPool.Instance.InPool(path))
        {
            go = ObjectPool.Instance.GetPool(path);
			
			go.transform.position = point;
			
			go.SetActive(true);
			
			soldier2d = go.GetComponent<Soldier2D>();			
        }
        else
        {
			UIAtlas animAtlas = FightPreloadManager.Instance.GetAnimationAtlas(path);
		
			go = NGUITools.AddChild(_soldierPar);
			go.name = path;		
			go.transform.position = point;
			go.transform.localScale = Vector3.one;
			
			soldier2d = go.AddComponent<Soldier2D>();
			go.AddComponent<SoldierEffectHpManager>();
			FrameVO frameVO = new FrameVO();
			frameVO.FrameName = "skill";
	        frameVO.FramePlayNum = -1;
	        frameVO.FrameTotalNum = 1;
	        List<FrameVO> list = new List<FrameVO>();
	        list.Add(frameVO);
	        soldier2d.Init(animAtlas, list, 30, false, 0, 0);
        }
		soldier2d.Play("skill");
		
		return go;
	
	}
	
	void ionEffect(GameObject sodlierModel)
	{
		ClearModel(sodlierModel);
		
		string path = string.Empty;
		
		
		
		float time = 1f;
		GameObject go ;
		
		if (ObjectPool.Instance.InPool(path))
        {
            go = ObjectPool.Instance.GetPool(path);
			
			go.transform.position = Vector3.zero;
			
			go.SetActive(true);
        }
        else
        {
			go = FightPreloadManager.Instance.GetParticle(path);
			
			go = NGUITools.AddChild(_soldierPar);
			go.name = path;		
			go.transform.position = Vector3.zero;
			go.transform.localScale = Vector3.one;
        }
		
		go.transform.position = EnemyItemManager.m_Instence.randomAimPoint().m_Model.transform.position;
	}

    /// <summary>
    /// Advances the skill queue by one. A waiting entry is removed from the front, and its five
    /// fields are read in stored order and passed to callSoldier. An empty queue does nothing.
    /// effect1 calls this when each soldier finishes, which lets the next queued skill start.
    /// </summary>
    public void UpdateSkill()
    {
		isOK = false;
		ArrayList arr = new ArrayList();
		if(listArr.Count > 0)
		{
			arr = listArr[0];
			listArr.RemoveAt(0);

			int attack = (int)arr[0];
			string skillType = arr[1].ToString();
			GameObject soldierPar = arr[2] as GameObject;
			string no = arr[3].ToString();
			int heroID = (int)arr[4];
				
			callSoldier( attack, skillType,  soldierPar,  no , heroID);
			
		}

    }
	
    private void ClearModel(GameObject m_Model)
    {
		ObjectPool.Instance.AddPool(m_Model);
    }
	
	/// <summary>
	/// Only an 'attack' str records anything. A missing key gets a new list, and a model already
	/// listed is logged instead of added, so each list holds distinct objects.
	/// </summary>
	public void setPathPro(string  str,GameObject Model,string strPoint)
	{
		if(str != "attack")
		{
			return ;
		}
		List<GameObject> bugObj;
		if(!SoldierEffectManager.s_Instance.bufGameObj.ContainsKey(strPoint))
		{
			bugObj = new List<GameObject>();
			if(!bugObj.Contains(Model))
			{
				bugObj.Add(Model);
			}
			else
			{
				Debug.Log("添加重复1 ");
			}
			SoldierEffectManager.s_Instance.bufGameObj.Add(strPoint ,bugObj);
		}
		else
		{
			bugObj = SoldierEffectManager.s_Instance.bufGameObj[strPoint];
			if(!bugObj.Contains(Model))
			{
				bugObj.Add(Model);
			}
			else
			{
				Debug.Log("添加重复2 ");
			}
		}
		
	}
	
	
	/// <summary>
	/// A null go or an unknown key is ignored. The key stays in the dictionary even after its list
	/// empties.
	/// </summary>
	public void clearPathPro(string strPoint, GameObject go)
	{
		if(go == null)
		{
			return ;
		}
		if(SoldierEffectManager.s_Instance.bufGameObj.ContainsKey(strPoint))
		{
			List<GameObject> goL = SoldierEffectManager.s_Instance.bufGameObj[strPoint];
			if(goL.Contains(go))
			{
				goL.Remove(go);
			}
			SoldierEffectManager.s_Instance.bufGameObj[strPoint] = goL;
		}
		
	}

	#region
	
	/// <summary>
	/// Flies a projectile from mStartPos to the healed hero, then restores HP, using hero skill
	/// entry '1002' and its config.
	/// </summary>
	public void DoVampireEffect(VampireBloodData vampireData)
	{
		HeroSkillData skillData = XMLManager.getInstance().HeroSkillXmlClass.GetHeroSkill("1002");
		HeroSkillConfigData configData = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(skillData.No);
		string path1 = skillData.Path1;
        string sound1 = skillData.Sound1;
        int isParticle1 = skillData.IsParticle1;
		
		Vector3 startPos = vampireData.mStartPos;
		int index = FightDataService.Instance.GetHeroPosByNo(vampireData.heroID);
		// Target is the hero's slot position raised 50 on y and moved -35 on z; it is stored in
		// mEndPos for VampireAddBlood.
		Vector3 endPos = FightDataService.Instance.GetHeroPosByPosition(index) + new Vector3(0, 50, -35);
		vampireData.mEndPos = endPos;
        GameObject model = null;
        // VampireAddBlood reads this list by index: vampire data at 0, model at 1, skill data at
        // 2.
        List<object> parmList = new List<object>();
        parmList.Add(vampireData);
        // Without a Path1 asset nothing flies, so model stays null and the heal runs at once.
        if (path1 != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(sound1, configData.Sound1Delay);
            if (ObjectPool.Instance.InPool(path1))
            {
                model = ObjectPool.Instance.GetPool(path1);
                model.transform.position = startPos+new Vector3(configData.OffSet1X,configData.OffSet1Y,0);
            }
            else
            {				
				UIAtlas animAtlas=FightPreloadManager.Instance.GetAnimationAtlas(path1);
				model = NGUITools.AddChild(FightEffectManager.Instance.parent);
				Soldier2D soldier2d = model.AddComponent<Soldier2D>();
				FrameVO frameVO = new FrameVO();
				frameVO.FrameName = "skill";
				frameVO.FramePlayNum = -1;
				frameVO.FrameTotalNum = 10;
				List<FrameVO> list = new List<FrameVO>();
				list.Add(frameVO);
				soldier2d.Init(animAtlas,list, configData.Path1Frame, false, 0, 0);					
				soldier2d.Play("skill");
                model.name = path1;
                model.transform.parent = FightEffectManager.Instance.parent.transform;
				model.transform.position = startPos+new Vector3(configData.OffSet1X,configData.OffSet1Y,0);
            }
			
            parmList.Add(model);
            parmList.Add(skillData);
            // The path bends through a point 50 right of and 150 above the start. From (0, 0, 0)
            // to (400, 50, -35) it passes through (50, 150, 0), and the flight lasts FlyTime times
            // 1.8.
            Vector3[] path = new Vector3[3];

            path[0] = startPos;
            path[1] = startPos + new Vector3(50, 150, 0);
            path[2] = endPos;

            Vector3 angles = FightEffectManager.Instance.GetAngles(startPos, endPos );
            model.transform.localEulerAngles = angles;
            iTween.MoveTo(model, iTween.Hash("time", configData.FlyTime * 1.8f, "path", path, "oncomplete", "VampireAddBlood", "oncompletetarget", gameObject, "oncompleteparams", parmList, "easeType", iTween.EaseType.linear));
        }
        else
        {
            parmList.Add(model);
            parmList.Add(skillData);
            VampireAddBlood(parmList);
        }
		
	}
	
	/// <summary>
	/// The heal is recorded with PushUseSkill and applied to the hero before any visuals. Then the
	/// projectile, if any, is pooled and the Path2 impact is shown at mEndPos.
	/// </summary>
	private void VampireAddBlood(List<object> param)
    {
        VampireBloodData vampireData = param[0] as VampireBloodData;
        FightGameState.Instance.PushUseSkill(vampireData.mVerifyId, "soldier", string.Empty, vampireData.mAddHp);
        FightDataService.Instance.ChangeHPByHeroNo(vampireData.heroID, vampireData.mAddHp);

        HeroSkillData skillData = param[2] as HeroSkillData;
        HeroSkillConfigData configData = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(skillData.No);
        GameObject model = param[1] as GameObject;
        if (model != null)
        {
            ObjectPool.Instance.AddPool(model);
        }
        string path2 = skillData.Path2;
        string sound2 = skillData.Sound2;
        int isParticle2 = skillData.IsParticle2;
        int contin = skillData.ContinueTime;

        Vector3 startPos = vampireData.mStartPos;
        Vector3 endPos = vampireData.mEndPos;


        GameObject go = null;
        Effect2 effect2 = null;
        Soldier2D soldier2d;
        // The impact is pooled under path2 plus 'Vampire', which keeps it apart from other objects
        // built from the same asset. A pooled one gets Effect2 added if it lacks one.
        if (ObjectPool.Instance.InPool(path2 + "Vampire"))
        {
            go = ObjectPool.Instance.GetPool(path2 + "Vampire");
            go.transform.position = endPos;
            effect2 = go.GetComponent<Effect2>();
            if (effect2 == null)
            {
                effect2 = go.AddComponent<Effect2>();
            }
            soldier2d = go.GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas animAtlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);
            go = NGUITools.AddChild(FightEffectManager.Instance.parent);
            soldier2d = go.AddComponent<Soldier2D>();
            FrameVO frameVO = new FrameVO();
            frameVO.FrameName = "skill";
            frameVO.FramePlayNum = -1;
            frameVO.FrameTotalNum = 10;
            List<FrameVO> list = new List<FrameVO>();
            list.Add(frameVO);
            soldier2d.Init(animAtlas, list, configData.Path2Frame, false, 0, 0);

            soldier2d.Play("skill");
            go.name = path2 + "Vampire";
            go.transform.parent = FightEffectManager.Instance.parent.transform;
            go.transform.position = endPos;
        }

        // Only when ContinueTime is 0 is the impact pooled on animation completion; otherwise
        // nothing here removes it.
        if (skillData.ContinueTime == 0)
        {
            soldier2d.AddEventListener(Soldier2D.SoldierComplete,new EventHandler<ClientEventArgs>(OnEffectComplete2));
        }
    }

    private void OnEffectComplete2(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete,new EventHandler<ClientEventArgs>(OnEffectComplete2));
        ObjectPool.Instance.AddPool((sender as Soldier2D).gameObject);
    }

    private void OnDestroy()
    {
        s_Instance = null;
    }
	
	#endregion
}


/// <summary>
/// mAddHp is applied to hero heroID and reported with mVerifyId; flight runs from mStartPos to
/// mEndPos, which DoVampireEffect fills in.
/// </summary>
public class VampireBloodData
{
    public long mVerifyId;
    public string mAddString;
    public int mAddHp;
    public Vector3 mStartPos;
    public Vector3 mEndPos;
    public int heroID;
}
