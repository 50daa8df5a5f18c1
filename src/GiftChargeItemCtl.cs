/*
 * Holds the widgets of one gift-charge hero entry (icon, power, HP, guide text, hero name) and
 * exposes a click event carrying a GameObject.
 */
using UnityEngine;

public class GiftChargeItemCtl : MonoBehaviour 
{
	public UISprite icon;
	public UILabel LabAtt;//战力
	public UILabel LabHp;//血
	public UILabel LabGuid;//引导
	public UILabel LabHeroName;//英雄名

	void OnDestroy()
	{
		icon = null;
		LabAtt = null;
		LabHp = null;
		LabGuid = null;
		LabHeroName = null;
	}

	void Start () 
	{
	}
	public delegate void ItemClickHandle(GameObject go);
	public event ItemClickHandle ClickEvent;
}
