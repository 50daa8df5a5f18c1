/*
 * Shows a dragon level's lock, content and animation objects according to a state number; any
 * reference left empty is skipped. State 0 locks the level, 1 opens it with its animation, and 2
 * shows the lock again with content hidden. When type is 2, states 0 and 2 also swap the lock
 * sprite between two names. Other state numbers are stored without any visual change.
 */
using UnityEngine;

public class SubDragonLevel : MonoBehaviour {

	public GameObject Level;
	
	public GameObject Lock;
	
	public GameObject Ani;

	/// <summary>
	/// Last value passed to SetState.
	/// </summary>
	public int state = 0;
	
	public int type = 1;
	
	void OnDestroy () {
		Level = null;
		
		Lock = null;
		
		Ani = null;
	}
	
	public void SetState(int state){
		this.state = state;
		switch (state) {
		case 0:
		    if(Lock != null){
				Lock.SetActive(true);
				if(type == 2){
					Lock.GetComponent<UISprite>().spriteName = "nomal_2";
				}
			}
			if(Level != null){
			     Level.SetActive(false);
			}
			if(Ani !=null){
				Ani.SetActive(false);
			}
			break;
			
		case 1:
			if(Lock != null){
				Lock.SetActive(false);
			}
			if(Level != null){
				Level.SetActive(true);
			}
			if(Ani !=null){
				Ani.SetActive(true);
				// Each call with state 1 moves the animation 5 more units along negative z, so
				// repeated calls add up.
				Ani.transform.localPosition += new Vector3(0,0,-5);
			}
			break;
			
		case 2:
			if(Lock != null){
				Lock.SetActive(true);
				if(type == 2){
					Lock.GetComponent<UISprite>().spriteName = "nomal_2_open";
				}
			}
			if(Level != null){
				Level.SetActive(false);
			}
			if(Ani !=null){
				Ani.SetActive(false);
			}
			break;
		}
		
	}
}
