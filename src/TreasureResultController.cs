/*
 * Runs the draw-result screen for a LotteryResp holding 1 or 10 items. init sets the title and
 * cost by currency. For one item it lays out a single icon. For ten it reveals them one by one:
 * openGradually waits 0.25 s, openGraduallyHandler spawns the icon at index, and isShowDetail
 * either advances index or opens TreasureDetail for a hero. TreasureDetail shares index, oneOrTen
 * and isDetailShow, and its close resumes the sequence. complete enables the again and close
 * buttons. The again button checks money through UIC_34_Treasure, then sends a new draw request.
 */
using System;
using System.Collections;
using UnityEngine;

public class TreasureResultController : MonoBehaviour
{
	public UIC_34_Treasure treasure;
	
	public TreasureDetail TreasureDetail;
	
	public GameObject TreasureIconParent;
	
	public GameObject TreasureIconPrefab;
	
	public UISprite Bg;
	
	public UISprite Bg1;
	
	public GameObject Title;
	
	public GameObject Again;
	
	public UIImageButton CloseButton;
	
	public UIImageButton AgainButton;
	
	public UISprite TitleIcon;
	
	public UISprite CostIcon;
	
	public UILabel CostLabel;
	
	public GameObject SwipeAgain;
	
	public UILabel TitleLabel;

	/// <summary>
	/// Slot of the icon being revealed in a ten-draw. isShowDetail and TreasureDetail both advance
	/// it.
	/// </summary>
	public int index;

	public int _lotterySize;

	public LotteryResp _lotteryResp;

	private bool goldOrDiamond;

	/// <summary>
	/// True for a single draw and false for a ten-draw. It is set only when the list size is
	/// exactly 1 or 10.
	/// </summary>
	public bool oneOrTen;

	private int LotteryNo;

	/// <summary>
	/// True from the start of the detail coroutine until TreasureDetail closes. While the guide
	/// runs, it blocks CloseHandler.
	/// </summary>
	public bool isDetailShow;

	private void Start()
	{
		UIEventListener.Get(this.CloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseHandler);
	}

	private void CloseHandler(GameObject go)
	{
		// Under the unfinished guide, close is ignored while a hero detail is pending or shown.
		if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd) && this.isDetailShow)
		{
			return;
		}
		this.clearTreasureIconParent();
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInGambleBox();
		}
		base.gameObject.SetActive(false);
	}

	private void AgainButtonHandler(GameObject go)
	{
		Debug.LogError("!!!!!!!!!!!!!!!!!!");
		this.judgeMoneyEnough();
	}

	private void judgeMoneyEnough()
	{
		// This call sets the static enough-money flags read below. CostLabel holds the price
		// written by init, so it must parse as an int.
		UIC_34_Treasure.judgeMoneyIsEnough(int.Parse(this.CostLabel.text), this.goldOrDiamond, this.oneOrTen);
		if (this.goldOrDiamond)
		{
			if (this.oneOrTen)
			{
				if (!UIC_34_Treasure.isGoldOnceEnough)
				{
					this.treasure.MoneyNotEnoughHandler(true);
					return;
				}
			}
			else if (!UIC_34_Treasure.isGoldTenEnough)
			{
				this.treasure.MoneyNotEnoughHandler(true);
				return;
			}
		}
		else if (this.oneOrTen)
		{
			if (!UIC_34_Treasure.isDiamondOnceEnough)
			{
				this.treasure.MoneyNotEnoughHandler(false);
				return;
			}
		}
		else if (!UIC_34_Treasure.isDiamondTenEnough)
		{
			this.treasure.MoneyNotEnoughHandler(false);
			return;
		}
		// Removed once the cost is covered, so repeated taps send one request. complete attaches it
		// again.
		UIEventListener.Get(this.AgainButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.AgainButtonHandler);
		LotteryReq lotteryReq = new LotteryReq();
		lotteryReq.setLotteryType(this.LotteryNo);
		// times matches the draw just shown: 1 or 10.
		lotteryReq.setTimes(this.oneOrTen ? 1 : 10);
		// Uses the shared free flag of the box's currency, which TreasureCostShow updates when its
		// countdown ends.
		lotteryReq.setIsFree((!this.goldOrDiamond) ? UIC_34_Treasure.isDiamondFree : UIC_34_Treasure.isGoldFree);
		NetUtils.Send(42293, lotteryReq, true);
	}

	public void init(LotteryResp resp, bool isGoldExtract)
	{
		this.clearTreasureIconParent();
		this.index = 0;
		this.SwipeAgain.SetActive(false);
		// Close stays hidden until complete, so the screen cannot be shut partway through a
		// reveal.
		this.CloseButton.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
		int lotteryListSize = resp.getLotteryListSize();
		Debug.LogError("lotterySize : " + lotteryListSize);
		this.goldOrDiamond = isGoldExtract;
		string key = string.Empty;
		this.CostIcon.transform.localScale = new Vector3(45f, 45f, 1f);
		if (isGoldExtract)
		{
			this.LotteryNo = UIC_34_Treasure.goldLotteryNo;
			this.TitleIcon.spriteName = "huangjinbaoxiang";
			this.CostIcon.spriteName = "jinbi";
			// A list size other than 1 or 10 leaves the key empty and CostLabel unchanged, and
			// lays out no icons.
			if (lotteryListSize == 1)
			{
				key = "54-1-12";
				this.CostLabel.text = UIC_34_Treasure.goldOncePrice.ToString();
			}
			else if (lotteryListSize == 10)
			{
				key = "54-1-13";
				this.CostLabel.text = UIC_34_Treasure.goldTenPrice.ToString();
			}
		}
		else
		{
			this.LotteryNo = UIC_34_Treasure.diamondLotteryNo;
			this.TitleIcon.spriteName = "zuanshibaoxiang";
			this.CostIcon.spriteName = "baoshi";
			if (lotteryListSize == 1)
			{
				key = "54-1-14";
				this.CostLabel.text = UIC_34_Treasure.diamondOncePrice.ToString();
			}
			else if (lotteryListSize == 10)
			{
				key = "54-1-15";
				this.CostLabel.text = UIC_34_Treasure.diamondTenPrice.ToString();
			}
		}
		this.TitleLabel.text = LocalizationManager.Instance.GetLocText(key);
		if (lotteryListSize == 1)
		{
			this.oneOrTen = true;
			this.Bg.transform.localScale = new Vector3(this.Bg.transform.localScale.x, 290f, 1f);
			this.Bg1.transform.localScale = new Vector3(this.Bg1.transform.localScale.x, 155f, 1f);
			this.Title.transform.localPosition = new Vector3(this.Title.transform.localPosition.x, 0f, this.Title.transform.localPosition.z);
			this.Again.transform.localPosition = new Vector3(this.Again.transform.localPosition.x, -175f, this.Again.transform.localPosition.z);
			// The single icon starts at the parent's origin at half scale, then springs to (0, 10)
			// at full scale.
			GameObject gameObject = UnityEngine.Object.Instantiate(this.TreasureIconPrefab) as GameObject;
			gameObject.transform.parent = this.TreasureIconParent.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			this.IconEffect(gameObject, new Vector3(0f, 10f, 0f), Vector3.one);
			ActivityCommonItemInfoRe re = resp.getLotteryList()[0] as ActivityCommonItemInfoRe;
			this.isShowDetail(re, gameObject);
		}
		else if (lotteryListSize == 10)
		{
			this.oneOrTen = false;
			this.Bg.transform.localScale = new Vector3(this.Bg.transform.localScale.x, 450f, 1f);
			this.Bg1.transform.localScale = new Vector3(this.Bg1.transform.localScale.x, 314f, 1f);
			this.Title.transform.localPosition = new Vector3(this.Title.transform.localPosition.x, 75f, this.Title.transform.localPosition.z);
			this.Again.transform.localPosition = new Vector3(this.Again.transform.localPosition.x, -250f, this.Again.transform.localPosition.z);
			// Stored for openGraduallyHandler, which reads one item per step.
			this._lotterySize = lotteryListSize;
			this._lotteryResp = resp;
			this.openGradually();
		}
	}

	public void openGradually()
	{
		// Calls by name after 0.25 s, the same length as the icon tween.
		base.Invoke("openGraduallyHandler", 0.25f);
	}

	private void openGraduallyHandler()
	{
		// index 7 gives row 1, column 2, so x = -240 + 240 = 0 and y = -142 + 75 = -67. Ten items
		// fill two rows of five, with x from -240 to 240.
		if (this.index < this._lotterySize)
		{
			int num = this.index / 5;
			int num2 = this.index % 5;
			GameObject gameObject = UnityEngine.Object.Instantiate(this.TreasureIconPrefab) as GameObject;
			gameObject.transform.parent = this.TreasureIconParent.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Vector3 desPos = new Vector3((float)(-240 + num2 * 120), (float)(num * -142 + 75), 0f);
			this.IconEffect(gameObject, desPos, Vector3.one);
			ActivityCommonItemInfoRe re = this._lotteryResp.getLotteryList()[this.index] as ActivityCommonItemInfoRe;
			this.isShowDetail(re, gameObject);
		}
		else
		{
			// Reached once index passes the last item, ending the reveal.
			this.complete();
		}
	}

	private void IconEffect(GameObject go, Vector3 desPos, Vector3 desScale)
	{
		iTween.MoveTo(go, iTween.Hash(new object[]
		{
			"position",
			desPos,
			"isLocal",
			true,
			"time",
			0.25f,
			"easeType",
			iTween.EaseType.spring
		}));
		iTween.ScaleTo(go, iTween.Hash(new object[]
		{
			"scale",
			desScale,
			"islocal",
			true,
			"time",
			0.25f,
			"easeType",
			iTween.EaseType.spring
		}));
	}

	private void isShowDetail(ActivityCommonItemInfoRe re, GameObject TreasureIconGo)
	{
		string text = string.Empty;
		byte isResolving = re.getIsResolving();
		string text2 = re.getValue();
		byte isExist = re.getIsExist();
		bool flag = false;
		// A value with an underscore is split. The part before is the hero number for the detail
		// popup, and the part after goes to the icon. flag records the split, and it is passed as
		// isOwn.
		if (text2.Contains("_"))
		{
			string[] array = text2.Split(new char[]
			{
				'_'
			});
			text = array[0];
			text2 = array[1];
			flag = true;
			Debug.LogError(string.Concat(new string[]
			{
				"heroNo====>",
				text,
				"   value:=====> ",
				text2
			}));
		}
		else
		{
			text = text2;
		}
		// Columns 0 to 2 get tips on the right and columns 3 and 4 on the left, keeping the popup
		// toward the centre.
		bool leftOrRight = (this.index % 5 <= 2) ? true : false;
		// isResolving is the TreasureIcon type code, and isExist is shown as the icon's count.
		TreasureIconGo.GetComponent<TreasureIcon>().init(isResolving, text2, (int)isExist, false, true, leftOrRight, true);
		// A hero result stops the sequence here. It moves on only when TreasureDetail closes, not
		// from this method.
		if (isResolving == 1 || (isResolving == 2 && flag))
		{
			HeroItemData heroItemData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(text);
			if (base.gameObject.activeInHierarchy)
			{
				base.StartCoroutine(this.initTreasureDetail(text, heroItemData.name, flag, (int)isExist));
			}
		}
		else if (!this.oneOrTen)
		{
			this.index++;
			this.openGradually();
		}
		else
		{
			this.complete();
		}
	}

	public void complete()
	{
		// Assignment, not +=, so repeated complete calls leave exactly one handler on the again
		// button.
		UIEventListener.Get(this.AgainButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.AgainButtonHandler);
		this.SwipeAgain.SetActive(true);
		this.CloseButton.gameObject.SetActive(true);
	}

	private IEnumerator initTreasureDetail(string heroNo, string name, bool isOwn, int amount)
	{
		this.isDetailShow = true;
		// A half-second pause lets the icon tween settle before the detail popup opens.
		yield return new WaitForSeconds(0.5f);
		this.TreasureDetail.init(heroNo, name, isOwn, amount);
		yield break;
	}

	private void clearTreasureIconParent()
	{
		// Destroy removes objects only at the end of the frame, so childCount does not shrink
		// while this loop runs.
		for (int i = 0; i < this.TreasureIconParent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.TreasureIconParent.transform.GetChild(i).gameObject);
		}
	}

	private void OnDestroy()
	{
		this.clearTreasureIconParent();
		UIEventListener.Get(this.CloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.CloseHandler);
		UIEventListener.Get(this.AgainButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.AgainButtonHandler);
		this.treasure = null;
		this.TreasureDetail = null;
		this.TreasureIconParent = null;
		this.TreasureIconPrefab = null;
		this.Bg = null;
		this.Bg1 = null;
		this.Title = null;
		this.Again = null;
		this.CloseButton = null;
		this.AgainButton = null;
		this.TitleIcon = null;
		this.CostIcon = null;
		this.CostLabel = null;
		this.SwipeAgain = null;
		this.TitleLabel = null;
	}

	private void Update()
	{
	}
}
