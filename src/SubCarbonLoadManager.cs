/*
 * Loads the sub-level screen prefab for the chapter the player clicked and instantiates it when
 * this object wakes.
 */
using UnityEngine;

public class SubCarbonLoadManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Chapters 1 to 12 map to the prefab with the same number; any other index falls back to
		// the first prefab.
		string PrefabName = "SubCarbon/UI-Carbon2DSub_1";
		switch(RoleDataService.Instance.clickCarbonIndex){
		case 1:PrefabName = "SubCarbon/UI-Carbon2DSub_1";break;
		case 2:PrefabName = "SubCarbon/UI-Carbon2DSub_2";break;
		case 3:PrefabName = "SubCarbon/UI-Carbon2DSub_3";break;
		case 4:PrefabName = "SubCarbon/UI-Carbon2DSub_4";break;
		case 5:PrefabName = "SubCarbon/UI-Carbon2DSub_5";break;
		case 6:PrefabName = "SubCarbon/UI-Carbon2DSub_6";break;
		case 7:PrefabName = "SubCarbon/UI-Carbon2DSub_7";break;
		case 8:PrefabName = "SubCarbon/UI-Carbon2DSub_8";break;
		case 9:PrefabName = "SubCarbon/UI-Carbon2DSub_9";break;
		case 10:PrefabName = "SubCarbon/UI-Carbon2DSub_10";break;
		case 11:PrefabName = "SubCarbon/UI-Carbon2DSub_11";break;
		case 12:PrefabName = "SubCarbon/UI-Carbon2DSub_12";break;
		}
		// Resources.Load returns null when no asset exists at the path, and Instantiate then
		// throws.
		Object.Instantiate(Resources.Load(PrefabName));
	}
}
