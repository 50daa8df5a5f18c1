/*
 * Shows a text popup at a given local x and y, keeping its z, and hides it again.
 */
using UnityEngine;

public class OnPressWindow : MonoBehaviour {
	public UILabel InfoLabel;
	public void ShowInfo(string strInfo,float x,float y) {
		InfoLabel.text = strInfo;
		transform.localPosition = new Vector3(x,y,transform.localPosition.z);
		gameObject.SetActive(true);
	}
	public void HideInfo() {
		gameObject.SetActive(false);
	}
}
