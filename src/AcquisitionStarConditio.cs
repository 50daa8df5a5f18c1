/*
 * Shows a three-slot star rating and reports when the player dismisses it. ShowStar sets every
 * sprite back to the base sprite name and sets the title key. It then gives the filled sprite name
 * to as many slots as the star count and activates the panel. Start finds the ButContinue child
 * and routes its click to OnClickUI, which invokes onProceed and then hides the panel.
 */
using UnityEngine;

public class AcquisitionStarConditio : MonoBehaviour
{
	public delegate void VoidProceed();
	
	public FightController		RootFight;

	public UISprite				SpriteLeft;
	public UISprite				SpriteAmong;
	public UISprite				SpriteRight;
	
	public UILabel				LabelDesc;
	public LocalizedLabel		LabelTitle;
	
	private GameObject			ButContinue;
	public VoidProceed			onProceed;
	
	void Start()
	{
		this.ButContinue = this.transform.FindChild("ButContinue").gameObject;
		this.ButContinue.GetComponent<UIEventListener>().onClick += 
			this.OnClickUI;
	}
	
	void Update()
	{
	}
	
	void OnDestroy()
	{
		this.RootFight = null;
		
		this.SpriteLeft = null;
		this.SpriteAmong = null;
		this.SpriteRight = null;
		
		this.LabelDesc = null;
		this.LabelTitle = null;
		
		this.ButContinue = null;
		this.onProceed = null;
	}
	
	/// <summary>
	/// ShowStars gets a maximum of 3, so 0 leaves all three slots on the base sprite and any value
	/// of 3 or more fills all three.
	/// </summary>
	public void ShowStar(byte star)
	{
		UnityEngine.Debug.LogError(22222);
		this.CleanUI();

		this.LabelTitle.key = "4-47-301";
		
		this.SpriteLeft.gameObject.SetActive(true);
		this.SpriteAmong.gameObject.SetActive(true);
		this.SpriteRight.gameObject.SetActive(true);
		
		this.ShowStars(star, 3);
		UnityEngine.Debug.LogError(111111);
		
		this.gameObject.SetActive(true);
	}
	
	private void CleanUI()
	{
		this.SpriteAmong.gameObject.SetActive(false);
		this.SpriteLeft.gameObject.SetActive(false);
		this.SpriteRight.gameObject.SetActive(false);
		
		this.SpriteAmong.spriteName = "xing-di";
		this.SpriteLeft.spriteName = "xing-di";
		this.SpriteRight.spriteName = "xing-di";
	}
	
	/// <summary>
	/// Fills slots left to right. With maxStars 1, the first star goes to the middle sprite instead
	/// of the left one. Example: currentStars 2 with maxStars 3 fills the left and middle slots and
	/// leaves the right one on the base sprite.
	/// </summary>
	private void ShowStars(byte currentStars, int maxStars)
	{
		if (currentStars > 0)
		{
			if (maxStars == 1)	//it's one star star !
			{
				this.SpriteAmong.spriteName = "xing";
			}
			else
			{
				this.SpriteLeft.spriteName = "xing";
			}
		}
		
		if (currentStars > 1)
		{
			this.SpriteAmong.spriteName = "xing";
		}
		
		if (currentStars > 2)
		{
			this.SpriteRight.spriteName = "xing";
		}
	}
	
	/// <summary>
	/// The callback runs while the panel is still active, and the panel is deactivated after the
	/// callback returns.
	/// </summary>
	private void OnClickUI(GameObject gameObj)
	{
		if (this.onProceed != null)
		{
			this.onProceed();
		}
		
		this.gameObject.SetActive(false);
	}
}
