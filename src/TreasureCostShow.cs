/*
 * Shows the cost and timer for one treasure box, gold or diamond. init picks one of three states:
 * free with no timer, paid with a wait, or paid with no timer. In the countdown states it starts
 * countDownTime, which rewrites TimeLabel each second. When the timer ends, it sets the shared
 * free flag on UIC_34_Treasure and calls init again. The free-draw counts are kept in fields
 * between these calls, so the gold box can show them again when its countdown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureCostShow : MonoBehaviour
{
	public UISprite Diban;
	
	public UISprite Icon;
	
	public UILabel CostLabel;
	
	public UILabel TimeLabel;

	private int _leftFreeTimes;

	private int _totalLeftFreeTimes;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.Diban = null;
		this.Icon = null;
		this.CostLabel = null;
		this.TimeLabel = null;
	}

	public void init(bool flag, bool isGold, int time = 0, int leftFreeTimes = 0, int totalLeftFreeTimes = 0)
	{
		// Stops any countdown started earlier, so a redraw leaves no older timer still writing
		// TimeLabel.
		base.StopCoroutine("countDownTime");
		if (flag)
		{
			if (isGold)
			{
				this._leftFreeTimes = leftFreeTimes;
				this._totalLeftFreeTimes = totalLeftFreeTimes;
				if (time == 0)
				{
					this.TimeLabel.text = string.Format(LocalizationManager.Instance.GetLocText("54-1-4"), leftFreeTimes, totalLeftFreeTimes);
					this.CostLabel.text = LocalizationManager.Instance.GetLocText("54-1-3");
					this.setDiBanShow(false);
				}
				else
				{
					// StartCoroutine by name passes a single object, so the seconds (index 0) and
					// the gold flag (index 1) are packed into one list.
					List<object> list = new List<object>();
					list.Add(time);
					list.Add(true);
					base.StartCoroutine("countDownTime", list);
					UIC_34_Treasure.setLabelAndColor(this.CostLabel, UIC_34_Treasure.goldOncePrice, true, true);
					this.setDiBanShow(true);
				}
			}
			else
			{
				this.TimeLabel.text = string.Empty;
				this.CostLabel.text = LocalizationManager.Instance.GetLocText("54-1-3");
				this.setDiBanShow(false);
			}
		}
		else if (isGold)
		{
			this.TimeLabel.text = LocalizationManager.Instance.GetLocText("54-1-2");
			UIC_34_Treasure.setLabelAndColor(this.CostLabel, UIC_34_Treasure.goldOncePrice, true, true);
			this.setDiBanShow(true);
		}
		else
		{
			List<object> list2 = new List<object>();
			list2.Add(time);
			list2.Add(false);
			base.StartCoroutine("countDownTime", list2);
			UIC_34_Treasure.setLabelAndColor(this.CostLabel, UIC_34_Treasure.diamondOncePrice, false, true);
			this.setDiBanShow(true);
		}
	}

	private IEnumerator countDownTime(List<object> list)
	{
		// Going through ToString and Parse turns the boxed int and bool in the list back into
		// typed values.
		int time = int.Parse(list[0].ToString());
		bool isGold = bool.Parse(list[1].ToString());

		// With time 3 the label shows 3, 2 and 1 seconds over three seconds. With time 0 or less,
		// the loop is skipped and the box becomes free at once.
		while (time > 0)
		{
			this.TimeLabel.text = string.Format(LocalizationManager.Instance.GetLocText("54-1-1"), CommonHelper.Instance.GetTimeString(time));
			yield return new WaitForSeconds(1f);
			time--;
		}

		if (isGold)
		{
			// With no gold free draws left, the gold box goes back to its paid state. Otherwise it
			// shows free, with the counts saved by the last init.
			if (this._leftFreeTimes == 0)
			{
				UIC_34_Treasure.isGoldFree = 0;
				this.init(false, true, 0, 0, 0);
			}
			else
			{
				UIC_34_Treasure.isGoldFree = 1;
				this.init(true, true, 0, this._leftFreeTimes, this._totalLeftFreeTimes);
			}
		}
		else
		{
			UIC_34_Treasure.isDiamondFree = 1;
			this.init(true, false, 0, 0, 0);
		}
	}

	private void setDiBanShow(bool isShow)
	{
	}

	private void Update()
	{
	}
}
