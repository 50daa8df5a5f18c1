/*
 * Turns a drag on a piece into a swipe: the larger drag axis picks a direction code, and the piece
 * whose model is this object's parent is found in the 4 by 7 grid and passed with that code to
 * DDPLogic.swipSoldier.
 */
using UnityEngine;

public class BallTouch : MonoBehaviour {
	//滑动方向
	int onDownNum;
	
	//滑动的敏感度
	float dragSensitive = 1.0f;
	
	int OnClickType = 1;
	int OnDragType = 2;
	void OnDrag ( Vector2  vec){
		if (!EnemyItemManager.m_Instence.mCanDrag) {
			return;
		}
		if(FightProxy.Instance.FightCancelType == 2){
			return;
		}
		float DragX = vec.x;
		float DragY = vec.y;
		// Only the larger axis counts, so vec (3, -1) gives code 4, while vec (0.5, 0.2) is under
		// the threshold on both axes and does nothing.
		if (Mathf.Abs(DragX) > Mathf.Abs (DragY)) {
			if (DragX > dragSensitive) {
				onDownNum = 4;
				DDPLogic.s_Instance.swipSoldier( getSoldier(OnDragType) , onDownNum);
			} else if (DragX < -dragSensitive) {
				onDownNum = 3;
				DDPLogic.s_Instance.swipSoldier( getSoldier(OnDragType), onDownNum);
			}
		} else {
			if (DragY > dragSensitive) {
				onDownNum = 1;
				DDPLogic.s_Instance.swipSoldier(getSoldier(OnDragType), onDownNum);
			} else if (DragY < -dragSensitive) {
				onDownNum = 2;
				DDPLogic.s_Instance.swipSoldier(getSoldier(OnDragType), onDownNum);
			}
		}
	}


	
	void OnClick(){
	}

	/// <summary>
	/// Returns null when no movable, visible piece matches, and on a drag it also plays the choose
	/// or diechoose animation.
	/// </summary>
	SoldierItemModel getSoldier(int type){
		for (int i = 0;i < 4;i ++){
			for(int j = 0;j < 7; j++){
				SoldierItemModel s = DDPLogic.s_Instance.objArray[i][j];
				GameObject SoldierGo = gameObject.transform.parent.gameObject;
				if (s._ballColor != 0 && s.soldierIsCanMove  && s.soldierStatus  && s != null && s.m_Model != null && s.m_Model.activeSelf && s.MoveIs) {
					//选中的棋子
					s = DDPLogic.s_Instance.objArray[i][j];

					if (s.m_Model == SoldierGo) {
						if (type == OnClickType) {

							return s;
						}else if (type == OnDragType) {

							if (s.GetsoldierItemInfoVo.soldierDie)
							{
								s.animation2D.Play("diechoose");
							}else {
								s.animation2D.Play("choose");
							}
							return s;
						}

					
					}

				}
			}
		}

		return null;
	}
}
