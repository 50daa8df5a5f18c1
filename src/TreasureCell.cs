/*
 * Holds one reward slot's background, quality sprite and item, offsets the background on wake, and
 * drops the references when destroyed.
 */
using UnityEngine;

public class TreasureCell : MonoBehaviour
{
	public UISprite Bg;
	public	UISprite	QualitySprite;
	public	GameObject	TreasureItem;
	
	public	string	TreasureNo = string.Empty;

	// Use this for initialization
	void Awake ()
	{
		Bg.transform.localPosition = new Vector3(0f, 4, -5);
	}
	
	void OnDestroy()
	{
		Bg = null;
		QualitySprite = null;
		TreasureItem = null;
	}
}
