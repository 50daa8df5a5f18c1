/*
 * Fills the tips popup: icon atlas and sprite, optional icon frame, tint, name, level line, sell
 * price and description. It then stretches the background height to fit the length of the
 * description.
 */
using System;
using UnityEngine;

public class TreasureIconTipsController : MonoBehaviour
{
	public UISprite BG;
	
	public UISprite Icon;
	
	public UISprite IconBg;
	
	public UILabel Name;
	
	public UILabel Level;
	
	public GameObject Sell;
	
	public UILabel SellPrice;
	
	public UISprite DescBg;
	
	public UILabel Desc;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDestroy()
	{
		this.BG = null;
		this.Icon = null;
		this.IconBg = null;
		this.Name = null;
		this.Level = null;
		this.Sell = null;
		this.SellPrice = null;
		this.DescBg = null;
		this.Desc = null;
	}

	public void init(UIAtlas iconAtlas, string iconName, string iconBgName, string name, string level, string price, string desc, bool isLevelShow = false, bool isSellShow = false, string rgba = "")
	{
		// A null atlas keeps the atlas already on the icon, so callers can reuse it.
		if (iconAtlas != null)
		{
			this.Icon.atlas = iconAtlas;
		}
		this.Icon.spriteName = iconName;
		// An empty frame name hides the frame object instead of assigning an empty sprite.
		if (iconBgName != string.Empty)
		{
			this.IconBg.spriteName = iconBgName;
			this.IconBg.gameObject.SetActive(true);
		}
		else
		{
			this.IconBg.gameObject.SetActive(false);
		}
		// rgba is "r,g,b,a" with four values from 0 to 255. Empty means opaque white; fewer than
		// four parts or an out-of-range value throws on parse.
		if (rgba == string.Empty)
		{
			this.Icon.color = new Color32(255, 255, 255, 255);
		}
		else
		{
			string[] array = rgba.Split(new char[]
			{
				','
			});
			this.Icon.color = new Color32(byte.Parse(array[0]), byte.Parse(array[1]), byte.Parse(array[2]), byte.Parse(array[3]));
		}
		this.Name.text = name;
		// Without a sell price, an empty level shows as LV.1. With a sell price, the level is put
		// into a localized format.
		if (isLevelShow)
		{
			this.Level.gameObject.SetActive(true);
			if (!isSellShow)
			{
				if (level == string.Empty)
				{
					this.Level.text = "LV.1";
				}
				else
				{
					this.Level.text = level;
				}
			}
			else
			{
				this.Level.text = string.Format(LocalizationManager.Instance.GetLocText("54-1-10"), level);
			}
		}
		else
		{
			this.Level.gameObject.SetActive(false);
		}
		if (isSellShow)
		{
			this.Sell.SetActive(true);
			this.SellPrice.text = price;
		}
		else
		{
			this.Sell.SetActive(false);
		}
		// Height grows by 20 for every full 14 characters. A 30-character description gives 30 /
		// 14 = 2, so height 95 + 40 = 135.
		int num = desc.Length;
		int num2 = num / 14;
		this.BG.transform.localScale = new Vector3(this.BG.transform.localScale.x, (float)(95 + 20 * num2), this.BG.transform.localScale.z);
		this.Desc.text = desc;
	}
}
