/*
 * Fills a monster tooltip with the localized name, shout line and skill description, and makes the
 * background sprite taller as the skill description key gets longer.
 */
using UnityEngine;

public class MonsterTipsShow : MonoBehaviour {
	public UILabel MonsterName;
	public UILabel MonsterShout;
	public UILabel MonsterDesc;
	public UISprite Bg;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnDestroy()
	{
		MonsterName=null;
		MonsterShout=null;
		MonsterDesc=null;
	}
	
	public void init(EnemyInfo info)
	{
		MonsterName.text=LocalizationManager.Instance.GetLocText(info.Name);
		MonsterShout.text=LocalizationManager.Instance.GetLocText(info.Desc);
		string skillDesc=info.SkillDesc;
		int len=skillDesc.Length;
		// Height grows 20 units for each full 12 characters of the key before it is localized; a
		// 30-character key gives 30/12=2, so 190+2*20=230.
		int lineTimes=len/12;
		float bgHeight=190+lineTimes*20;
		Bg.transform.localScale = new Vector3(Bg.transform.localScale.x,bgHeight,Bg.transform.localScale.z);
		MonsterDesc.text=LocalizationManager.Instance.GetLocText(skillDesc);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
