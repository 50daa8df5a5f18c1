/*
 * Animates a level-up on a HeroLevelChanges panel. SetAnimation records the old and new levels and
 * experience fractions. Update then advances the bar by 0.02 per frame, rolling over one level
 * each time the bar passes full and refreshing the stats for that level. Disabling the object
 * stops the animation and jumps the labels to the new level.
 */
using UnityEngine;

public class HeroLevelChangesAni : MonoBehaviour
{
	public HeroLevelChanges HLC;
	private int m_OldLv;
	private int m_OldLvMax;
	private float m_OldExpSilderValue;
	private int m_NewLv;
	private int m_NewLvMax;
	private float m_NewExpSliderValue;
	private int m_CurLv;
	private float m_CurExpSliderValue;
	private string m_HeroNo;
	private bool m_IsAnimationOn;
	private void OnDestroy()
	{
		this.HLC = null;
	}
	private void OnDisable()
	{
		if (this.HLC == null)
		{
			return;
		}
		this.m_IsAnimationOn = false;
		if (!string.IsNullOrEmpty(this.m_HeroNo))
		{
			this.DoSetPropertyByLv(this.m_HeroNo, this.m_NewLv);
		}
	}
	public void SetValues(int curLv, int maxLv, int vit, int str, int gui, float slider)
	{
		// The before and after columns get the same numbers, so no change is shown. str fills the
		// HP pair and vit fills the attack pair.
		this.HLC.SetValues(curLv, maxLv, curLv, maxLv, str, str, vit, vit, slider);
	}
	public void SetAnimation(string heroNo, int iOldLv, int iOldLvMax, int iNewLv, int iNewLvMax, float fOldExpSliderValue, float fNewExpSilderValue)
	{
		this.m_HeroNo = heroNo;
		this.m_OldLv = iOldLv;
		this.m_OldLvMax = iOldLvMax;
		this.m_OldExpSilderValue = fOldExpSliderValue;
		this.m_NewLv = iNewLv;
		this.m_NewLvMax = iNewLvMax;
		this.m_NewExpSliderValue = fNewExpSilderValue;
		this.m_CurLv = this.m_OldLv;
		this.m_CurExpSliderValue = this.m_OldExpSilderValue;
		this.DoSetPropertyByLv(this.m_HeroNo, this.m_CurLv);
		this.m_IsAnimationOn = true;
	}
	private void DoSetPropertyByLv(string no, int lv)
	{
		int[] array;
		// The left column is always computed at the old level. Index 0 of each result is shown as
		// HP and index 1 as attack.
		XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(this.m_HeroNo, this.m_OldLv, out array);
		int[] array2;
		XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(this.m_HeroNo, lv, out array2);
		this.HLC.SetValues(this.m_OldLv, this.m_OldLvMax, lv, this.m_NewLvMax, array[0], array2[0], array[1], array2[1], this.m_CurExpSliderValue);
	}
	private void Update()
	{
		if (!this.m_IsAnimationOn)
		{
			return;
		}
		if (this.m_CurLv < this.m_NewLv)
		{
			// The check runs before the increment, so the bar passes 1 by one step before the
			// level rolls over. Starting from 0.9, it climbs to about 1.02, and the next frame
			// resets it to 0 at the next level.
			if (this.m_CurExpSliderValue - 1f > 1E-05f)
			{
				this.m_CurLv++;
				this.m_CurExpSliderValue = 0f;
				this.DoSetPropertyByLv(this.m_HeroNo, this.m_CurLv);
			}
			else
			{
				this.m_CurExpSliderValue += 0.02f;
				this.HLC.m_ExpSlider.sliderValue = this.m_CurExpSliderValue;
			}
		}
		else if (this.m_CurExpSliderValue - this.m_NewExpSliderValue > 1E-06f)
		{
			// At the final level, stops once the bar passes the target and snaps the bar to the
			// exact new value.
			this.m_IsAnimationOn = false;
			this.HLC.m_ExpSlider.sliderValue = this.m_NewExpSliderValue;
		}
		else
		{
			this.m_CurExpSliderValue += 0.02f;
			this.HLC.m_ExpSlider.sliderValue = this.m_CurExpSliderValue;
		}
	}
}
