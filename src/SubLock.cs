/*
 * Switches a lock panel among three looks: plain lock, lock with a required level, and the name
 * alone.
 */
using UnityEngine;

public class SubLock : MonoBehaviour {

	public GameObject LockImage;
	
	public UILabel NeedLevel;
	
	public UILabel Name;
	
	//0锁 1：等级两段 2：精英
	public void SetState(int state,int needLevel =15){
		// State numbers other than 0, 1 and 2 leave the panel unchanged.
		switch (state) {
		case 0:
			LockImage.SetActive(true);
			NeedLevel.gameObject.SetActive(false);
			Name.gameObject.SetActive(false);
			break;
		case 1:
			LockImage.SetActive(true);
			NeedLevel.gameObject.SetActive(true);
			Name.gameObject.SetActive(false);
            // Fills the localized format text with needLevel, which is 15 when the caller omits
            // it.
            NeedLevel.text = string.Format(LocalizationManager.Instance.GetLocText("4-63-14"), needLevel);
			break;
		case 2:
			LockImage.SetActive(false);
			NeedLevel.gameObject.SetActive(false);
			Name.gameObject.SetActive(true);	
			break;
		}
	}
}
