/*
 * Shows one sub-level button for a state number, skipping any reference left empty: states 0 and 2
 * show only the lock, 1 shows Level2 with the animation, and 3 shows Level1. SubCarbonUI sets the
 * state and later reads it to decide whether the level shows stars.
 */
using UnityEngine;

public class SubLevel : MonoBehaviour {

	public GameObject Level1;
	
	public GameObject Level2;
	
	public GameObject Lock;
	
	public GameObject Ani;

	/// <summary>
	/// Last value passed to SetState; read by SubCarbonUI.
	/// </summary>
	public int state = 0;
	
	void Start () {
	
	}
	
	public void SetState(int state){
		this.state = state;
		string name =this.gameObject.name;
		// The object name needs an integer after its first '_', otherwise the split lookup or
		// int.Parse throws.
		int index = int.Parse(name.Split('_')[1]);
		switch (state) {
		case 0:
			if(Lock != null){
				Lock.SetActive(true);
			}
			if(Level1 != null){
				Level1.SetActive(false);
			}
			if(Level2 != null){
				Level2.SetActive(false);
			}
			if(Ani !=null){
				Ani.SetActive(false);
			}
			break;
			
		case 1:
			if(Lock != null){
				Lock.SetActive(false);
			}
			if(Level1 != null){
				Level1.SetActive(false);
			}
			if(Level2 != null){
				Level2.SetActive(true);
			}
			if(Ani !=null){
				Ani.SetActive(true);
				// Each call with state 1 moves the animation 5 more units along negative z.
				Ani.transform.localPosition += new Vector3(0,0,-5);
			}
			break;
			
		case 2:
			if(Lock != null){
				Lock.SetActive(true);
			}
			if(Level1 != null){
				Level1.SetActive(false);
			}
			if(Level2 != null){
				Level2.SetActive(false);
			}
			if(Ani !=null){
				Ani.SetActive(false);
			}
			break;

		case 3:
			if(Lock != null){
				Lock.SetActive(false);
			}
			if(Level1 != null){
				Level1.SetActive(true);
			}
			if(Level2 != null){
				Level2.SetActive(false);
			}
			if(Ani !=null){
				Ani.SetActive(false);
			}
			break;
		}
		
	}
	
	void OnDestroy(){
		Level1 = null;
		Level2 = null;
		Lock = null;
		Ani = null;
	}

	void HideChicken()
	{

	}
}
