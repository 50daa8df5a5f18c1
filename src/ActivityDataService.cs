/*
 * Keeps activity state on a lazily created singleton and turns server responses into callbacks.
 * Init registers the handlers once. Each handler hides the connecting prompt, casts the payload
 * and passes any result other than 1 to PromptManager.Error. On success, most handlers give the
 * response to a public delegate field that a view assigns. A dictionary maps an activity type to
 * the mission numbers that can be submitted. AddActivityCanSumit adds to it and SpliceActivity
 * removes from it, and both fire mActivityPromptInfoDelegate when they change a list.
 */
using System;
using static Client;
using System.Collections.Generic;

public delegate void QueryActivityEverydayListDelegate(QueryActivityEverydayInfoResp message);
public delegate void QueryActivityAwardDelegate(ActivityAwardResp message);
public delegate void QueryActivityAchievementDelegate(QueryActivityAchievementInfoResp message);
/// <summary>
/// Receives the activity type, with true when a mission number was added to it and false when one
/// was removed.
/// </summary>
public delegate void QueryActivityPromptInfoDelegate(int type,bool isActivty);
public delegate void QueryActivityTimeLimitInfoDelegate(QueryActivityTimeLimitInfoResp message);

public class ActivityDataService{
	public QueryActivityEverydayListDelegate mActivityEverydayDelegate;
	public QueryActivityAwardDelegate mActivityAwardDelegate;
	public QueryActivityAchievementDelegate mActivityAchievementDelegate;
	public QueryActivityAwardDelegate mActivityAward3Delegate;
	public QueryActivityAwardDelegate mGetActivityAchievementDelegate;
	public QueryActivityPromptInfoDelegate mActivityPromptInfoDelegate;
	public QueryActivityTimeLimitInfoDelegate mActivityTimeLimitInfoDelegate;
	
	/// <summary>
	/// Guards Init so the network listeners are registered at most once per instance.
	/// </summary>
	private bool mInit = false;
	
	public QueryActivityEverydayInfoResp mActivityEverydayInfoResp;

	/// <summary>
	/// Maps an activity type to its mission numbers. AddActivityCanSumit never adds a number twice
	/// to one list, and types 1 to 3 exist from construction onward.
	/// </summary>
	private Dictionary<int,List<int>> _activityDic;

		
	private ActivityDataService ()
	{
		InitNewActivityDict();
	}
	public Dictionary<int,List<int>> ActivityDic{
		get{
			return _activityDic;
		}
	}

	/// <summary>
	/// 删除活动相对应的of id.
	/// </summary>
	public bool SpliceActivity(int type,int ActId){
		
		if(IsActivityByType(type)){
			if(_activityDic[type].Contains(ActId)){
				_activityDic[type].Remove(ActId);
				if(mActivityPromptInfoDelegate != null){
					mActivityPromptInfoDelegate(type,false);
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True only when the type is a key and its list holds at least one number; a missing key
	/// returns false instead of throwing.
	/// </summary>
	public  bool IsActivityByType(int type){
		if(_activityDic.ContainsKey(type)){
			return _activityDic[type].Count == 0 ? false:true;
		}
		return false;
	}

	public int GetActivityCountByType(int type){
		if(_activityDic.ContainsKey(type)){
			return _activityDic[type].Count;
		}
		return 0;
	}
	public bool IsActivity(int type){
		Dictionary<int,List<int>>.ValueCollection v =  _activityDic.Values;
		if(_activityDic.ContainsKey(type)){
			if(_activityDic[type].Count == 0){
				return false;
			}else{
				return true;
			}
		}
		return false;
	}

	private static ActivityDataService _Instance;
	public static ActivityDataService Instance{
		get{
			if(_Instance == null)
				_Instance = new ActivityDataService();
			return _Instance;
		}
	}
	/// <summary>
	/// Replaces the whole dictionary, so every recorded number is dropped, including types added
	/// later through AddActivityCanSumit. Only empty lists for 1, 2 and 3 remain.
	/// </summary>
	public void InitNewActivityDict(){
		_activityDic = new Dictionary<int, List<int>>();
		_activityDic.Add(1,new List<int>());
		_activityDic.Add(2,new List<int>());
		_activityDic.Add(3,new List<int>());

	}
	/// <summary>
	/// Must run before any of these responses can reach the service; later calls return at once.
	/// </summary>
	public void Init ()
	{
		if (mInit) {
			return;		
		}
		mInit = true;	
		InitNetMessage ();			
	}

	private void InitNetMessage(){
	
		NetMessageDispather.addEventListener (41990,ServerActivityEverydayResp);
		NetMessageDispather.addEventListener (42008,ServerActivityAwardResp);
		
		NetMessageDispather.addEventListener (41992,ServerActivityAchievementResp);
		
		NetMessageDispather.addEventListener (42016,ServerGetActivityAchievementResp);
		NetMessageDispather.addEventListener (42000,ServerActivityPromptInfoResp);

		NetMessageDispather.addEventListener (41986,ServerActivityTimeLimitInfoResp);

		NetMessageDispather.addEventListener (42002,ServerActivityAwardResp3);

		
	}

	private void ServerActivityEverydayResp(int messageId,object args){
		UnityEngine.Debug.Log("EveryDay" + UnityEngine.Time.time);
		PromptManager.Instance.HideConnectToServer ();
		QueryActivityEverydayInfoResp resp = (QueryActivityEverydayInfoResp)args;
		
		int result = resp.getResult();

		// Only 1 counts as success. The connecting prompt was already hidden above, so it is
		// dismissed on the error path too.
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mActivityEverydayDelegate != null){
			mActivityEverydayDelegate(resp);
		}else{

			if(mActivityEverydayInfoResp != null){
				mActivityEverydayInfoResp = null;
				mActivityEverydayInfoResp = new QueryActivityEverydayInfoResp();
			}
			// With no listener set, the response is kept in mActivityEverydayInfoResp so it can be
			// read later.
			mActivityEverydayInfoResp = resp;
		}
	}
	
	private void ServerActivityAwardResp(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();	
		ActivityAwardResp message = (ActivityAwardResp)args;
		int result = message.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mActivityAwardDelegate != null){
			mActivityAwardDelegate(message);
		}else{

		}
	}
	
	private void ServerActivityAchievementResp(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();
		QueryActivityAchievementInfoResp resp = (QueryActivityAchievementInfoResp)args;
		
		int result = resp.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mActivityAchievementDelegate != null){
			mActivityAchievementDelegate(resp);
		}
	}
	private void ServerGetActivityAchievementResp(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();	
		ActivityAwardResp resp = (ActivityAwardResp)args;
		int result = resp.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mGetActivityAchievementDelegate != null){
			mGetActivityAchievementDelegate(resp);
		}
	}
	private void ServerActivityPromptInfoResp(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();
		ActivityPromptInfoResp resp = (ActivityPromptInfoResp)args;
		
		int result = resp.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		// This response has no delegate of its own. It updates the dictionary, which fires the
		// prompt delegate only if the number is new.
		AddActivityCanSumit(resp.getPromptType(),resp.getMissionNo());
	}
	private void ServerActivityTimeLimitInfoResp(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();
		QueryActivityTimeLimitInfoResp resp = (QueryActivityTimeLimitInfoResp)args;
		
		int result = resp.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mActivityTimeLimitInfoDelegate != null){
			mActivityTimeLimitInfoDelegate(resp);
			DeleteActivityIDBy(resp.getAwardInfo());
		}
	}
	private void ServerActivityAwardResp3(int messageId,object args){
		PromptManager.Instance.HideConnectToServer ();	
		ActivityAwardResp message = (ActivityAwardResp)args;
		int result = message.getResult();
		
		if(1 != result) {
			PromptManager.Instance.Error(result);
			return;
		}
		if(mActivityAward3Delegate != null){
			mActivityAward3Delegate(message);
		}
	}
	//添加可以提交的活动信息.
	public void AddActivityCanSumit(int type,int no){
		if(!_activityDic.ContainsKey(type)){
			_activityDic.Add(type,new List<int>());
		}
		List<int> list = _activityDic[type];
		if(!list.Contains(no)){
			list.Add(no);
			if(mActivityPromptInfoDelegate != null){
				mActivityPromptInfoDelegate(type,true);
			}
		}
	}
	private void DeleteActivityIDBy(List<object> list ){
		List<int> temp = null;
		if(_activityDic.ContainsKey(3)){
			temp = _activityDic[3];
		}
	}
	//查找相对应的KeY是不是存在.
	public bool FindNoInDict(int type,int key){
		bool ischange = false;
		if(type == 1 || type == 2 || type == 3){
			for(int i = 0;i<ActivityDic[type].Count;i++){
				if(ActivityDic[type][i] == key ){
					ischange = true;
					break;
				}
			}
		}
		return ischange;
	}
	
}
