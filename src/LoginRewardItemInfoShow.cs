/*
 * Shows the detail panel for one login-reward entry. InitInfo stores the server record, and
 * RefreshData resets the panel to the normal layout and then branches on the item type to one
 * Set*IAF method. Each of those methods shows one of four icon sprites, hides the others, and
 * fills the frame and text labels from XML configuration looked up by item number. Types 11 and 12
 * switch to the gold layout and share one sprite with different art. Unknown types, and lookups
 * that return null, fall back to SetDefaultIAF. Every UI reference is null-checked, so any of them
 * may be left unassigned in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRewardItemInfoShow : MonoBehaviour
{
	public UIC_21_AcivityLogin mHost;
	public UISprite mItemFrameSprite;
	public UISprite mItemGoldCoinSprite;
	public UISprite mItemPropSprite;
	public UISprite mItemHeroSprite;
	public UISprite mItemHeroPatchSprite;
	public UILabel mItemNumLabel;
	private ActivityLoginInfoRe mData;
	public UILabel mItemNameLabel;
	public UILabel mItemRequireLevelLabel;
	public UILabel mItemPriceLabel;
	public UILabel mItemDescLabel;
	public UILabel mItemGetWayLable;
	public UISprite mItemCostIconSprite;
	public GameObject mNormalBG;
	public GameObject mGoldBG;
	public GameObject mIconRoot;

	/// <summary>
	/// Releases the host, the cached record and the widget references listed below when the object
	/// is destroyed.
	/// </summary>
	void OnDestroy()
	{
		mHost = null;
		mItemFrameSprite = null;
		mItemGoldCoinSprite = null;
		mItemPropSprite = null;
		mItemHeroSprite = null;
		mItemHeroPatchSprite = null;
		mItemNumLabel = null;
		mData = null;
		mItemCostIconSprite = null;
		mNormalBG = null;
		mGoldBG = null;
		mIconRoot = null;
	}

	/// <summary>
	/// A null record is ignored and the panel keeps whatever it showed before; otherwise the panel
	/// is refreshed before it is made visible.
	/// </summary>
	public void InitInfo( ActivityLoginInfoRe re )
	{
		if( re != null )
		{
			mData = re;
			RefreshData();
			gameObject.SetActive( true );
		}
	}

	private void RefreshData()
	{
		if( mData == null )
		{
			gameObject.SetActive( false );
		}
		else
		{
			// Reset to the normal layout first, because the gold layout set for types 11 and 12
			// would otherwise stay on for the next item shown.
			SetNormalMode();

			// Type 1 goes to the hero lookup, 2 to the patch lookup and 6 to the prop lookup; 11
			// and 12 need no lookup and use the gold layout; any other value gets the default
			// look.
			switch( mData.getItemType() )
			{
				case 1:
				{
					SetHeroIAF();
					break;
				}
				case 2:
				{
					SetHeroPatchIAF();
					break;
				}
				case 6:
				{
					SetPropIAF();
					break;
				}
				case 11:
				{
					SetGoldMode();
					SetCoinIAF();
					break;
				}
				case 12:
				{
					SetGoldMode();
					SetGoldIAF();
					break;
				}
				default:
				{
					SetDefaultIAF( mData.getItemNo().ToString() );
					break;
				}
			}

			if( mItemGetWayLable != null )
			{
				// The record's day number is substituted into the localized text for key 4-7-11.
				mItemGetWayLable.text = LocalizationManager.Instance.GetMixLocText( "4-7-11", mData.getDay().ToString() );
			}
		}
	}

	/// <summary>
	/// Normal layout turns on the icon root and the normal background and turns off the gold
	/// background; SetGoldMode is the exact inverse.
	/// </summary>
	private void SetNormalMode()
	{
		if( mIconRoot != null )
		{
			mIconRoot.SetActive( true );
		}

		if( mNormalBG != null )
		{
			mNormalBG.SetActive( true );
		}

		if( mGoldBG != null )
		{
			mGoldBG.SetActive( false );
		}
	}

	private void SetGoldMode()
	{
		if( mIconRoot != null )
		{
			mIconRoot.SetActive( false );
		}

		if( mNormalBG != null )
		{
			mNormalBG.SetActive( false );
		}

		if( mGoldBG != null )
		{
			mGoldBG.SetActive( true );
		}
	}

	/// <summary>
	/// Fallback look hides all four icon sprites, sets the plain frame and clears the count; the
	/// name, level, price and description labels keep their previous text.
	/// </summary>
	private void SetDefaultIAF( string info )
	{
		if( mItemGoldCoinSprite != null )
		{
			mItemGoldCoinSprite.gameObject.SetActive( false );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.gameObject.SetActive( false );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.gameObject.SetActive( false );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.gameObject.SetActive( false );
		}

		if( mItemFrameSprite != null )
		{
			mItemFrameSprite.spriteName = "NormalFrame";
		}

		if( mItemNumLabel != null )
		{
			mItemNumLabel.text = string.Empty;
		}
	}

	private void SetHeroIAF()
	{
		// Two lookups are needed: the hero config by item number, then the resource entry by the
		// hero's own number for the sprite name. If either lookup is missing, the default look is
		// used.
		HeroItemData heroItemData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData( mData.getItemNo().ToString() );
		if( heroItemData == null )
		{
			SetDefaultIAF( mData.getItemNo().ToString() );
			return;
		}

		HeroResData heroResData = XMLManager.Instance.HeroResXmlClass.GetHeroItemData( heroItemData.no );
		if( heroResData == null )
		{
			SetDefaultIAF( mData.getItemNo().ToString() );
			return;
		}

		if( mItemGoldCoinSprite != null )
		{
			mItemGoldCoinSprite.gameObject.SetActive( false );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.spriteName = heroResData.IPSN;
			mItemHeroSprite.MakePixelPerfect();
			mItemHeroSprite.gameObject.SetActive( true );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.gameObject.SetActive( false );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.gameObject.SetActive( false );
		}

		if( mItemFrameSprite != null )
		{
			// Color is 1-based, so color 1 picks element 0 of the frame name table.
			mItemFrameSprite.spriteName = TaijiTools.HeroFrameColorSpriteNames[ heroItemData.color - 1 ];
			mItemFrameSprite.MakePixelPerfect();
		}

		if( mItemNumLabel != null )
		{
			mItemNumLabel.text = string.Empty;
		}

		if( mItemNameLabel != null )
		{
			mItemNameLabel.text = LocalizationManager.Instance.GetLocText( heroItemData.name );
		}

		if( mItemRequireLevelLabel != null )
		{
			mItemRequireLevelLabel.text = string.Empty;
		}

		if( mItemPriceLabel != null )
		{
			mItemPriceLabel.text = string.Empty;
		}

		if( mItemCostIconSprite != null )
		{
			mItemCostIconSprite.gameObject.SetActive( false );
		}

		if( mItemDescLabel != null )
		{
			mItemDescLabel.text = LocalizationManager.Instance.GetLocText( heroItemData.Desc );
		}
	}

	private void SetHeroPatchIAF()
	{
		// Patch config is looked up by item number; a missing entry falls back to the default
		// look.
		PatchResData patchResData = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData( mData.getItemNo().ToString() );
		if( patchResData == null )
		{
			SetDefaultIAF( mData.getItemNo().ToString() );
			return;
		}

		if( mItemGoldCoinSprite != null )
		{
			mItemGoldCoinSprite.gameObject.SetActive( false );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.gameObject.SetActive( false );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.spriteName = patchResData.Icon;
			mItemHeroPatchSprite.MakePixelPerfect();
			mItemHeroPatchSprite.gameObject.SetActive( true );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.gameObject.SetActive( false );
		}

		if( mItemFrameSprite != null )
		{
			mItemFrameSprite.spriteName = TaijiTools.HeroPatchFrameColorSpriteName;
			mItemFrameSprite.MakePixelPerfect();
		}

		if( mItemNumLabel != null )
		{
			// The current count is the owned fragment number from the client's fragment list, or 0
			// if this patch is not listed.
			int curNum = 0;
			List<QueryFragmentInfoRe> queryFragmentList = Client.Instance().Data.FragmentInfoList;
			for( int a = 0; a < queryFragmentList.Count; a++ )
			{
				if( queryFragmentList[ a ].getFragmentNo() == mData.getItemNo() )
				{
					curNum = queryFragmentList[ a ].getFragmentNum();
					break;
				}
			}

			// The target comes from the first owned-hero entry whose config names this patch. A
			// status other than 1 or 2 uses that hero's own FragmentNum. Status 1 or 2 uses the
			// FragmentNum of the hero named by FragmentUpdateHeroNo, unless that is -1. The target
			// stays 0 when no hero matches.
			int target = 0;
			List<QueryHeroInfoRe> queryHeroList = Client.Instance().Data.HeroStateList;
			for( int a = 0; a < queryHeroList.Count; a++ )
			{
				HeroItemData heroItemData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData( queryHeroList[ a ].getHeroNo().ToString() );
				if( heroItemData != null && heroItemData.PatchNo == mData.getItemNo() )
				{
					if( queryHeroList[ a ].getStatus() != 1 && queryHeroList[ a ].getStatus() != 2 )
					{
						target = heroItemData.FragmentNum;
					}
					else if( int.Parse( heroItemData.FragmentUpdateHeroNo ) != -1 )
					{
						HeroItemData fragmentHeroItemData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData( heroItemData.FragmentUpdateHeroNo );
						if( fragmentHeroItemData != null )
						{
							target = fragmentHeroItemData.FragmentNum;
						}
					}

					break;
				}
			}

			// With no target only the count is shown, so 12 gives （[e89857]12[-]）; with a target
			// of 30 it becomes （[e89857]12[-]/30）. The bracketed tags are NGUI color markup around
			// the current count.
			if( target == 0 )
			{
				mItemNumLabel.text = "（[e89857]" + curNum.ToString() + "[-]）";
			}
			else
			{
				mItemNumLabel.text = "（[e89857]" + curNum.ToString() + "[-]/" + target.ToString() + "）";
			}
		}

		if( mItemNameLabel != null )
		{
			mItemNameLabel.text = LocalizationManager.Instance.GetLocText( patchResData.Name );
		}

		if( mItemRequireLevelLabel != null )
		{
			mItemRequireLevelLabel.text = string.Empty;
		}

		if( mItemPriceLabel != null )
		{
			// Patches show a sale price with the cost icon visible, while the hero view hides
			// both.
			mItemPriceLabel.text = patchResData.Sale.ToString();
		}

		if( mItemCostIconSprite != null )
		{
			mItemCostIconSprite.gameObject.SetActive( true );
		}

		if( mItemDescLabel != null )
		{
			mItemDescLabel.text = LocalizationManager.Instance.GetLocText( patchResData.Des );
		}
	}

	private void SetCoinIAF()
	{
		if( mItemGoldCoinSprite != null )
		{
			// Types 11 and 12 share the gold-coin sprite and differ only in its sprite name and
			// the description key.
			mItemGoldCoinSprite.spriteName = "jinbi";
			mItemGoldCoinSprite.MakePixelPerfect();
			mItemGoldCoinSprite.gameObject.SetActive( true );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.gameObject.SetActive( false );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.gameObject.SetActive( false );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.gameObject.SetActive( false );
		}

		if( mItemFrameSprite != null )
		{
			// The frame is set without MakePixelPerfect here, so it keeps whatever widget size it
			// already had.
			mItemFrameSprite.spriteName = "NormalFrame";
		}

		if( mItemNumLabel != null )
		{
			mItemNumLabel.text = string.Empty;
		}

		if( mItemNameLabel != null )
		{
			mItemNameLabel.text = string.Empty;
		}

		if( mItemRequireLevelLabel != null )
		{
			mItemRequireLevelLabel.text = string.Empty;
		}

		if( mItemPriceLabel != null )
		{
			mItemPriceLabel.text = string.Empty;
		}

		if( mItemCostIconSprite != null )
		{
			mItemCostIconSprite.gameObject.SetActive( false );
		}

		if( mItemDescLabel != null )
		{
			mItemDescLabel.text = LocalizationManager.Instance.GetLocText( "4-7-16" );
		}
	}

	private void SetGoldIAF()
	{
		if( mItemGoldCoinSprite != null )
		{
			mItemGoldCoinSprite.spriteName = "baoshi";
			mItemGoldCoinSprite.MakePixelPerfect();
			mItemGoldCoinSprite.gameObject.SetActive( true );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.gameObject.SetActive( false );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.gameObject.SetActive( false );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.gameObject.SetActive( false );
		}

		if( mItemFrameSprite != null )
		{
			mItemFrameSprite.spriteName = "NormalFrame";
		}

		if( mItemNumLabel != null )
		{
			mItemNumLabel.text = string.Empty;
		}

		if( mItemNameLabel != null )
		{
			mItemNameLabel.text = string.Empty;
		}

		if( mItemRequireLevelLabel != null )
		{
			mItemRequireLevelLabel.text = string.Empty;
		}

		if( mItemPriceLabel != null )
		{
			mItemPriceLabel.text = string.Empty;
		}

		if( mItemCostIconSprite != null )
		{
			mItemCostIconSprite.gameObject.SetActive( false );
		}

		if( mItemDescLabel != null )
		{
			mItemDescLabel.text = LocalizationManager.Instance.GetLocText( "4-7-15" );
		}
	}

	private void SetPropIAF()
	{
		// Prop config is looked up by item number; a missing entry falls back to the default look.
		PropData propData = XMLManager.Instance.PropXmlClass.GetPropData( mData.getItemNo().ToString() );
		if( propData == null )
		{
			SetDefaultIAF( mData.getItemNo().ToString() );
			return;
		}

		if( mItemGoldCoinSprite != null )
		{
			mItemGoldCoinSprite.gameObject.SetActive( false );
		}

		if( mItemHeroSprite != null )
		{
			mItemHeroSprite.gameObject.SetActive( false );
		}

		if( mItemHeroPatchSprite != null )
		{
			mItemHeroPatchSprite.gameObject.SetActive( false );
		}

		if( mItemPropSprite != null )
		{
			mItemPropSprite.spriteName = propData.Icon;
			mItemPropSprite.MakePixelPerfect();
			mItemPropSprite.gameObject.SetActive( true );
		}

		if( mItemFrameSprite != null )
		{
			// Quality is 1-based like the hero color, so quality 1 picks element 0.
			mItemFrameSprite.spriteName = TaijiTools.PropFrameColorSpriteNames[ propData.Quality - 1 ];
			mItemFrameSprite.MakePixelPerfect();
		}

		if( mItemNumLabel != null )
		{
			mItemNumLabel.text = string.Empty;
		}

		if( mItemNameLabel != null )
		{
			mItemNameLabel.text = LocalizationManager.Instance.GetLocText( propData.Name );
		}

		if( mItemRequireLevelLabel != null )
		{
			// The limit level is substituted into localized key 4-22-14 to show the required
			// level.
			mItemRequireLevelLabel.text = LocalizationManager.Instance.GetMixLocText( "4-22-14", propData.LimitLevel.ToString() );
		}

		if( mItemPriceLabel != null )
		{
			mItemPriceLabel.text = propData.Sale.ToString();
		}

		if( mItemCostIconSprite != null )
		{
			mItemCostIconSprite.gameObject.SetActive( true );
		}

		if( mItemDescLabel != null )
		{
			mItemDescLabel.text = LocalizationManager.Instance.GetLocText( propData.Des );
		}
	}
}
