/*
 * Stores the troop number and, when an icon sprite is assigned, sets its sprite name and resizes
 * it to the sprite's native pixel size.
 */
using UnityEngine;

public class TroopIcon : MonoBehaviour
{
	public UISprite IconSprite;
	public string TroopNo;
	public void SetData(string troopNo, string spriteName, bool needShake)
	{
		this.TroopNo = troopNo;
		if (this.IconSprite != null)
		{
			this.IconSprite.spriteName = spriteName;
			this.IconSprite.MakePixelPerfect();
		}
	}
}
