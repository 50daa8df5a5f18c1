/*
 * Shows one reward's icon, name and count and plays its pop-in animation. SetData picks the icon
 * by reward type. The currency types get fixed sprites. Hero, monster and material rewards either
 * copy the atlas and sprite from a supplied icon object or move that object into place. With
 * animation on, the labels are hidden and, except when a supplied object is used, the icon's
 * parent starts at a tenth of its size. SetAnimation scales it back to full size, and the
 * completion callback reveals the labels and asks the parent set to play the next item.
 */
using UnityEngine;

public class TreasureDataShow : MonoBehaviour 
{
	
	//奖励数据类型
	protected const int GETTREASURE_UNKNOWN = 0;    //未知
	/// <summary>
	/// These are the codes passed to SetData as type. Unknown, patch, equip, item and transcript
	/// fall to the default case and leave Icon unchanged.
	/// </summary>
	protected const int GETTREASURE_HERO = 1;		//英雄物品
	protected const int GETTREASURE_PATCH = 2;		//碎片物品
	protected const int GETTREASURE_MONSTER = 3;	//怪兽物品
	protected const int GETTREASURE_STUFF = 4;		//材料物品
	protected const int GETTREASURE_EQUIP = 5;		//装备物品
	protected const int GETTREASURE_ITEM = 6;		//道具物品

	protected const int GETTREASURE_TRANSCRIPT = 7;	//副本


	protected const int GETTREASURE_COIN = 11;	     // 铜钱 
	protected const int GETTREASURE_GOLD = 12;	     //  元宝 
	protected const int GETTREASURE_STRENGTH = 13;   //  体力 


	public UIC_33_GetTreasure ROOT;
	public TreasureDataSet mParentData;

	public UILabel TreasureDataCount;
	public UILabel TreasureDataName;
	

	public UISprite Icon;
	private	Transform mAnimationIcon;
	private float mAnimationScale;
	private float mAnimationScaleMax = 1f;



	private byte mType;
	// Use this for initialization
	void Start ()
	{
		
	}
	public void SetAnimation()
	{
		if( Icon == null)
		{
			return;
		}
		// By default iTween sends the oncomplete message to the tweened object, which is Icon's
		// parent, so this component must be on that object for endFn or ShowLable to run.
		if( mType == GETTREASURE_HERO )
		{
			iTween.ScaleTo(Icon.transform.parent.gameObject, iTween.Hash("y", 1f,
			                                                           "x",1f,
			                                                           "time", 0.5f,
			                                                           "easeType", iTween.EaseType.easeInOutCirc,
			                                                           "oncomplete", "endFn"));
		}
		else
		{
			iTween.ScaleTo(Icon.transform.parent.gameObject, iTween.Hash("y", 1f,
			                                                           "x",1f,
			                                                           "time", 0.5f,
			                                                           "easeType", iTween.EaseType.easeInOutCirc,
			                                                          "oncomplete", "ShowLable"));
		}
	}
	

	public void endFn()
	{
		// Without ROOT nothing is revealed and the animation chain stops here.
		if(ROOT == null )
		{
			return;
		}
		TreasureDataCount.gameObject.SetActive(true);
		TreasureDataName.gameObject.SetActive(true);
		ROOT.ShowInfo();
		if( mParentData == null )
		{
			return;
		}
		mParentData.ShowAnimation();
	}

	void ShowLable()
	{
		TreasureDataCount.gameObject.SetActive(true);
		TreasureDataName.gameObject.SetActive(true);		
		// Without a parent set, the chain ends after this item.
		if( mParentData == null )
		{
			return;
		}
		mParentData.ShowAnimation();
	}
	public	void	SetData(string name, string count, GameObject icon, byte type, bool bAnimation)
	{
		mType = type;
		UISprite iconSprite = null;
		UIAtlas iconAtlas = null;
		string iconName = string.Empty;
		if( name != null)
		{
			TreasureDataName.text = name;
		}
		
		if( count != null )
		{
			TreasureDataCount.text = count;
		}

		if( icon )
		{
			// The first UISprite under the supplied icon gives the atlas and sprite name; the icon
			// object is destroyed only when such a sprite exists.
			iconSprite = icon.GetComponentInChildren<UISprite>();
			iconAtlas = null;
			iconName = string.Empty;
			if( iconSprite )
			{
                iconAtlas = iconSprite.atlas;
				iconName = iconSprite.spriteName;
				Destroy(icon);
			}
		}
		switch (type)
		{
		case GETTREASURE_COIN: //铜钱
			Icon.spriteName = "jinbi2";
			Icon.MakePixelPerfect();
			Icon.gameObject.SetActive(true);	

			TreasureDataName.text = name;
			TreasureDataCount.text = count;
			if(bAnimation)
			{
				// The tenth scale is the tween's starting point; SetAnimation grows it back to 1.
				Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						 
			}
			break;
		case GETTREASURE_GOLD: //元宝
			Icon.spriteName = "baoshi2";
			Icon.MakePixelPerfect();
			Icon.gameObject.SetActive(true);			

			TreasureDataName.text = name;
			TreasureDataCount.text = count;
			if(bAnimation)
			{
				Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						
			}
			break;
		case GETTREASURE_STRENGTH:  //体力
			Icon.spriteName = "tili";
			Icon.MakePixelPerfect();
			Icon.gameObject.SetActive(true);			

			TreasureDataName.text = name;
			TreasureDataCount.text = count;
			if(bAnimation)
			{
				Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						
			}
			break;
		case GETTREASURE_HERO: //英雄
			
			// Copying needs a sprite with an atlas and a non-empty name. Otherwise the supplied
			// object itself replaces Icon under the same parent and position.
			if (iconSprite 
			    && iconAtlas != null 
			    &&  iconName != string.Empty)
			{
				Icon.atlas = iconAtlas;
				Icon.spriteName = iconName;
				Icon.MakePixelPerfect();
				if(bAnimation)
				{
					Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						
				}

			}
			else
			{
				icon.transform.parent = Icon.transform.parent;
				icon.transform.localPosition = Icon.transform.localPosition;
				Icon.gameObject.SetActive(false);
				icon.SetActive(true);				
			}

			TreasureDataName.text = name;
			TreasureDataCount.text = count;
			break;
		case GETTREASURE_MONSTER: //怪兽
			if (iconSprite 
			    && iconAtlas != null 
			    &&  iconName != string.Empty)
			{
				Icon.atlas = iconAtlas;
				Icon.spriteName = iconName;
				Icon.MakePixelPerfect();
				if(bAnimation)
				{
					Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						
				}
				
			}
			else
			{
				icon.transform.parent = Icon.transform.parent;
				icon.transform.localPosition = Icon.transform.localPosition;
				Icon.gameObject.SetActive(false);
				icon.SetActive(true);				
			}
			TreasureDataName.text = name;
			TreasureDataCount.text = count;
			break;
		case GETTREASURE_STUFF: //材料
			if (iconSprite 
			    && iconAtlas != null 
			    &&  iconName != string.Empty)
			{
				Icon.atlas = iconAtlas;
				Icon.spriteName = iconName;
				Icon.MakePixelPerfect();
				if(bAnimation)
				{
					Icon.transform.parent.localScale = new Vector3(0.1f,0.1f,1f);						
				}
				
			}
			else
			{
				icon.transform.parent = Icon.transform.parent;
				icon.transform.localPosition = Icon.transform.localPosition;
				Icon.gameObject.SetActive(false);
				icon.SetActive(true);				
				
				// For materials, the name and count are reassigned only in this fallback branch;
				// the copied-sprite path keeps the values set at the top.
				TreasureDataName.text = name;
				TreasureDataCount.text = count;
			}			
			break;
		default:
			break;
		}

		// The labels stay hidden until the tween's completion callback shows them.
		if( bAnimation )
		{
			TreasureDataName.gameObject.SetActive(false);
			TreasureDataCount.gameObject.SetActive(false);
		}
		
	}

}
