/*
 * Shows floating HP change numbers over a hero's bar whenever FightDataService reports a change.
 * It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class RoleBarController : MonoBehaviour {

	void Start() {
		FightDataService.Instance.mOnChangeHp += ChangeHp;
	}

	void OnDestroy() {
		FightDataService.Instance.mOnChangeHp -= ChangeHp;	
	}

	void ChangeHp(int pos, int changeNum) {
		if (this != null) {
			Vector3 position = FightDataService.Instance.FUIC.mFightBottomUIController.m_HeroValueBars[pos].m_HPBarCenter.position;
			HPManager.Instance.ShowNum(changeNum, position, true);
		}
	}
}
