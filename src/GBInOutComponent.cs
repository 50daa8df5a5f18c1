/*
 * Drives the collapsible global bar. An arrow click toggles between two states: an expanded one
 * that shows the entry buttons and their notice dots, and a collapsed one that shows a single
 * combined notice dot. Other button clicks are passed to the GlobalBarController host. The chosen
 * state is written to ClientData.bIsGlobarOn and restored in Start. The host pushes notice state
 * into mNoticeStatus through SetDotVisible, which updates the individual dots while expanded and
 * the combined dot while collapsed.
 */
using System;
using UnityEngine;

public class GBInOutComponent : NotifyOnClickRoot
{
	public GlobalBarController mHost;
	public GameObject mOutRootObject;
	public UISprite mArrowBtnSprite;
	public UISprite mBgSprite;
	/// <summary>
	/// True while the bar is expanded: SetBarOut sets it and SetBarIn clears it. SwitchArrow reads
	/// it to pick the opposite state.
	/// </summary>
	public bool mIsArrwoIn;
	public GameObject[] mButtonObjects;
	public UISprite[] mNoticeObjects;
	/// <summary>
	/// One flag per entry index, sized to four in Awake. SetBarOut copies these flags onto
	/// mNoticeObjects.
	/// </summary>
	public bool[] mNoticeStatus;
	public bool mNoticeRootStatus;
	public UISprite mNoticeRootSprite;
	public AudioClip m_AudioClipTurnOn;
	public AudioClip m_AudioClipTurnOff;
	private string[] mArrowBtnSpriteNames = new string[]
	{
		"bar-arrow-out",
		"bar-arrow-in"
	};
	/// <summary>
	/// Background x scale used in the main city scene, where the first button is hidden. The 450
	/// scale is used elsewhere, with every button shown.
	/// </summary>
	private float mBgItemx3 = 370f;
	private float mBgItemx4 = 450f;
	private void Awake()
	{
		this.mNoticeStatus = new bool[4];
	}
	private void Start()
	{
		// Skipped while the user guide still needs this step. The flag is set to the opposite of
		// the saved state so that SwitchArrow flips back to the saved state without sound. For
		// example, with bIsGlobarOn true the flag becomes false and SetBarOut runs.
		if (!UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd))
		{
			this.mIsArrwoIn = !ClientData.bIsGlobarOn;
			this.SwitchArrow(false);
		}
	}
	private void OnDestroy()
	{
		this.mHost = null;
		this.mOutRootObject = null;
		this.mArrowBtnSprite = null;
		this.mBgSprite = null;
		this.mButtonObjects = null;
	}
	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		// Matches on a substring of the clicked object's name, so the arrow check is tried before
		// the entrance checks.
		if (sender.name.Contains("Arrow"))
		{
			this.SwitchArrow(true);
		}
		else if (sender.name.Contains("3_HeroEntrance"))
		{
			this.mHost.SwitchToHeros();
		}
		else if (sender.name.Contains("1_MissionEntrance"))
		{
			this.mHost.SwitchToMission();
		}
		else if (sender.name.Contains("2_ActivityEntrance"))
		{
			this.mHost.SwitchToActivity();
		}
		else if (sender.name.Contains("0_MainCityEntrance"))
		{
			this.mHost.SwitchToMainCity();
		}
	}
	/// <summary>
	/// Toggles the bar, playing the on or off clip only when withAudio is set, as it is for clicks.
	/// </summary>
	private void SwitchArrow(bool withAudio = false)
	{
		if (!this.mIsArrwoIn)
		{
			this.SetBarOut();
			if (withAudio && this.m_AudioClipTurnOn != null)
			{
				NGUITools.PlaySound(this.m_AudioClipTurnOn, PlayerPrefsManager.Instance.GetSoundVoume(), 1f);
			}
		}
		else
		{
			this.SetBarIn();
			if (withAudio && this.m_AudioClipTurnOff != null)
			{
				NGUITools.PlaySound(this.m_AudioClipTurnOff, PlayerPrefsManager.Instance.GetSoundVoume(), 1f);
			}
		}
	}
	public void SetBarIn()
	{
		this.mOutRootObject.SetActive(false);
		this.mIsArrwoIn = false;
		this.mArrowBtnSprite.spriteName = this.mArrowBtnSpriteNames[0];
		this.mArrowBtnSprite.MakePixelPerfect();
		if (this.mNoticeRootSprite != null)
		{
			this.mNoticeRootSprite.enabled = this.mNoticeRootStatus;
		}
		ClientData.bIsGlobarOn = false;
	}
	public void SetBarOut()
	{
		this.mOutRootObject.SetActive(true);
		this.mIsArrwoIn = true;
		this.mArrowBtnSprite.spriteName = this.mArrowBtnSpriteNames[1];
		this.mArrowBtnSprite.MakePixelPerfect();
		// In the main city, the first entrance button and its dot are hidden and the background is
		// narrowed. The remaining dots follow mNoticeStatus.
		if (this.mHost != null && this.mHost.IsInMainCityScene)
		{
			this.mBgSprite.transform.localScale = new Vector3(this.mBgItemx3, this.mBgSprite.transform.localScale.y, this.mBgSprite.transform.localScale.z);
			this.mButtonObjects[0].SetActive(false);
			for (int i = 0; i < this.mNoticeObjects.Length; i++)
			{
				if (i != 0)
				{
					this.mNoticeObjects[i].enabled = this.mNoticeStatus[i];
				}
				else
				{
					this.mNoticeObjects[i].enabled = false;
				}
			}
		}
		else
		{
			this.mBgSprite.transform.localScale = new Vector3(this.mBgItemx4, this.mBgSprite.transform.localScale.y, this.mBgSprite.transform.localScale.z);
			this.mButtonObjects[0].SetActive(true);
			for (int j = 0; j < this.mNoticeObjects.Length; j++)
			{
				this.mNoticeObjects[j].enabled = this.mNoticeStatus[j];
			}
		}
		// The combined dot is hidden while the individual dots are on screen.
		if (this.mNoticeRootSprite != null)
		{
			this.mNoticeRootSprite.enabled = false;
		}
		if (UserGuide.Instance != null && UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedWhileOpenGlobalBar();
		}
		ClientData.bIsGlobarOn = true;
	}
	public void SetDotVisible(int index, bool visible)
	{
		// Out-of-range indexes and a missing dot array are ignored. Status and the combined flag
		// are stored whatever the bar state, so a later SetBarIn or SetBarOut shows them.
		if (this.mNoticeObjects != null && index >= 0 && index < this.mNoticeObjects.Length)
		{
			this.mNoticeStatus[index] = visible;
			this.mNoticeRootStatus = this.CheckIfAllTrue(this.mNoticeStatus);
			if (this.mIsArrwoIn)
			{
				if (this.mNoticeObjects[index] != null)
				{
					this.mNoticeObjects[index].enabled = this.mNoticeStatus[index];
				}
			}
			else if (this.mNoticeRootSprite != null)
			{
				this.mNoticeRootSprite.enabled = this.mNoticeRootStatus;
			}
		}
	}
	/// <summary>
	/// Returns true if at least one entry is true, and false for null or an empty array. For
	/// example, {false,true,false,false} gives true.
	/// </summary>
	private bool CheckIfAllTrue(bool[] arr)
	{
		bool result = false;
		if (arr != null)
		{
			for (int i = 0; i < arr.Length; i++)
			{
				result |= arr[i];
			}
		}
		return result;
	}
}
