/*
 * Builds or reuses battle effect objects under a given parent and returns them. createEffect and
 * createEffect1 store the parent in a shared field, then route on PathTrue. A value of 1 leads to
 * a frame-animated sprite built from an atlas (orderEffect or orderEffect1); anything else leads
 * to a particle effect (ionEffect). Each builder first asks ObjectPool for an object under the url
 * and reactivates it. Otherwise it creates a new object named after that same url string. A static
 * s_Instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class CreateEffect : MonoBehaviour {
	
	/// <summary>
	/// Parent captured by the last createEffect or createEffect1 call; the private builders read it
	/// instead of taking a parameter, so one of those calls must run first.
	/// </summary>
	private GameObject _soldierPar;
	private GameObject Model;
	public static CreateEffect s_Instance;
	
	void Awake()
	{
		// Each Awake overwrites the static reference, so with several instances the last one
		// awakened wins.
		s_Instance = this;
	}
	
	/// <summary>
	/// 生成特效.
	/// </summary>
	/// <returns>
	/// The effect.
	/// </returns>
	/// <param name='PathTrue'>
	/// 路径特效为 1,全屏特效0.
	/// </param>
	/// <param name='point'>
	/// 当前的坐标.
	/// </param>
	/// <param name='url'>
	/// URL .
	/// </param>
	/// <param name='soldierPar'>
	/// Soldier par.
	/// </param>
	public GameObject createEffect(int PathTrue,Vector3 point,string url,GameObject soldierPar,int frame,string FrameName = "skill"){
		_soldierPar = soldierPar;
		// Any value other than 1, not only 0, takes the particle path.
		if(PathTrue == 1){
			Model = orderEffect(point,url,frame,FrameName);
		}else{
			Model = ionEffect(point,url);
		}
		return Model;
	}
	#region 路径特效
	/// <summary>
	/// 路径特效
	/// </summary>
	/// <returns>
	/// The effect.
	/// </returns>
	public GameObject createEffect1(int PathTrue,Vector3 point,string url,GameObject soldierPar,int frame,string FrameName = "skill"){
		_soldierPar = soldierPar;
		if(PathTrue == 1){
			Model = orderEffect1(point,url,frame,FrameName);
		}else{
			Model = ionEffect(point,url);
		}
		return Model;
	}
	private GameObject orderEffect(Vector3 point,string url,int frame,string FrameName){
		string _url = url;
		Soldier2D soldier;
		float frameRate = 1;
		// Only the first '#' segment names the atlas; for "a#b" the atlas is looked up by "a",
		// while the whole string stays the pool key and object name.
		string[] _urlArr = _url.Split(new char[] { '#' });
		GameObject ModelParent ;
		if(ObjectPool.Instance.InPool(_url))
		{
			ModelParent = ObjectPool.Instance.GetPool(_url);
			// A pooled object is moved under the current parent before reuse.
			ModelParent.transform.parent = _soldierPar.transform;
			ModelParent.transform.position = point;
			ModelParent.SetActive(true);
			// Relies on the child named son that the creation branch below adds.
			GameObject son = ModelParent.transform.FindChild("son").gameObject;
			soldier = son.GetComponent<Soldier2D>();
		}else
		{
			UIAtlas _atlabs = FightPreloadManager.Instance.GetAnimationAtlas(_urlArr[0]);
			ModelParent = NGUITools.AddChild(_soldierPar);
			ModelParent.name = _url;
			ModelParent.transform.localScale = Vector3.one;
			ModelParent.transform.position = point;
			GameObject temp = NGUITools.AddChild(ModelParent);
			temp.name = "son";
			soldier = temp.AddComponent<Soldier2D>();
			
			// Four clips are registered under these names: skill, nomal and loop with FramePlayNum
			// -1, attack with 1.
			FrameVO skillVO = new FrameVO();
			skillVO.FrameName = "skill";
			skillVO.FramePlayNum = -1;
			skillVO.FrameTotalNum = 1;
			
			FrameVO attackVO = new FrameVO();
			attackVO.FrameName = "attack";
			attackVO.FramePlayNum = 1;
			attackVO.FrameTotalNum = 1;
			
			FrameVO nomalVO = new FrameVO();
			nomalVO.FrameName = "nomal";
			nomalVO.FramePlayNum = -1;
			nomalVO.FrameTotalNum = 1;
			
			FrameVO loopVO = new FrameVO();
			loopVO.FrameName = "loop";
			loopVO.FramePlayNum = -1;
			loopVO.FrameTotalNum = 1;
			
			System.Collections.Generic.List<FrameVO> frameVOs = new System.Collections.Generic.List<FrameVO>();
			frameVOs.Add(skillVO);
			frameVOs.Add(nomalVO);
			frameVOs.Add(attackVO);
			frameVOs.Add(loopVO);
			
			// Init runs only for new objects, so on the pool path the frame argument is not
			// applied and the earlier atlas, clips and rate stay.
			soldier.Init(_atlabs,frameVOs,frame);
		}
		soldier.Play(FrameName);
		if(ModelParent == null)
		{
			Debug.Break();
		}
		return ModelParent;
	}
	/// <summary>
	/// Same flow as orderEffect, but the Soldier2D sits on the root object, with no son child.
	/// </summary>
	private GameObject orderEffect1(Vector3 point,string url,int frame,string FrameName){
		string _url = url;
		Soldier2D soldier;
		float frameRate = 1;
		string[] _urlArr = _url.Split(new char[] { '#' });
		GameObject ModelParent;
		if(ObjectPool.Instance.InPool(_url))
		{
			ModelParent = ObjectPool.Instance.GetPool(_url);
			ModelParent.transform.parent = _soldierPar.transform;
			ModelParent.transform.position = point;
			ModelParent.SetActive(true);
			soldier = ModelParent.GetComponent<Soldier2D>();
		}else
		{
			UIAtlas _atlabs = FightPreloadManager.Instance.GetAnimationAtlas(_urlArr[0]);
			ModelParent = NGUITools.AddChild(_soldierPar);
			ModelParent.name = _url;
			ModelParent.transform.localScale = Vector3.one;
			ModelParent.transform.position = point;
			soldier = ModelParent.AddComponent<Soldier2D>();
			
			FrameVO skillVO = new FrameVO();
			skillVO.FrameName = "skill";
			skillVO.FramePlayNum = -1;
			skillVO.FrameTotalNum = 1;
			
			FrameVO attackVO = new FrameVO();
			attackVO.FrameName = "attack";
			attackVO.FramePlayNum = 1;
			attackVO.FrameTotalNum = 1;
			
			FrameVO nomalVO = new FrameVO();
			nomalVO.FrameName = "nomal";
			nomalVO.FramePlayNum = -1;
			nomalVO.FrameTotalNum = 1;
			
			FrameVO loopVO = new FrameVO();
			loopVO.FrameName = "loop";
			loopVO.FramePlayNum = -1;
			loopVO.FrameTotalNum = 1;
			
			System.Collections.Generic.List<FrameVO> frameVOs = new System.Collections.Generic.List<FrameVO>();
			frameVOs.Add(skillVO);
			frameVOs.Add(nomalVO);
			frameVOs.Add(attackVO);
			frameVOs.Add(loopVO);
			
			soldier.Init(_atlabs,frameVOs,frame);
		}
		soldier.Play(FrameName);
		if(ModelParent == null)
		{
			Debug.Break();
		}
		return ModelParent;
	}
	#endregion
	/// <summary>
	/// 全屏特效
	/// </summary>
	/// <param name='point'>
	/// Point.
	/// </param>
	/// <param name='url'>
	/// URL.
	/// </param>
	private GameObject ionEffect(Vector3 point,string url){
		string _url = url;
		float frameRate = 1;
		GameObject effObj;
		if(ObjectPool.Instance.InPool(_url))
		{
			// Unlike the sprite builders, a pooled particle keeps whatever parent it had.
			effObj = ObjectPool.Instance.GetPool(_url);
			effObj.transform.position = point;
			effObj.SetActive(true);
		}
		else
		{
			effObj = FightPreloadManager.Instance.GetParticle(_url);
			// AddChild with a prefab instantiates a copy under the parent, so the preloaded
			// particle acts as a template.
			effObj = NGUITools.AddChild(_soldierPar, effObj);
			effObj.name = _url;
			effObj.transform.position = point;
			effObj.transform.localScale = Vector3.one;
		}
		// The final position comes from the model of an enemy picked by randomAimPoint, replacing
		// point on both paths.
		effObj.transform.position = EnemyItemManager.m_Instence.randomAimPoint().m_Model.transform.position;
		// Adding this component makes it the static SoldierEffectHpManager instance through its
		// Awake.
		effObj.AddComponent<SoldierEffectHpManager>();
		return effObj;
	}
	void OnDestroy(){
		s_Instance = null;
	}
}
