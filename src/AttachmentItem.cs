using UnityEngine;

/// <summary>
/// The parts of one mail attachment icon that the mail content view fills in: the item sprite,
/// its quality frame, the count and the count's backing (widened to the digits), and the
/// tooltip, shown while the icon is pressed (as TreasureIcon shows its own).
/// </summary>
public class AttachmentItem : MonoBehaviour
{
	public TreasureIconTipsController Tips;
	public UISprite Sprite;
	public UISprite SpriteKuang;
	public UILabel Num;
	public Transform NumBg;

	private void OnPress(bool pressed)
	{
		Tips.gameObject.SetActive(pressed);
	}
}
