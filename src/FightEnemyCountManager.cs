/*
 * Shows the enemy count on up to four rolling digit displays, one +1 step at a time.
 * ChangeEnemyCount(int) queues a step. The private ChangeEnemyCount takes a step off the queue,
 * splits the new total into digits and starts a roll only on digits that changed. The next step
 * waits until the ones roller raises ACountEvent with data 10. If the ones digit did not change,
 * the next step runs at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FightEnemyCountManager : ClientEventDispatcher
{
	public GameObject AObject;
	public GameObject TenObject;
	public GameObject HundredObject;
	public GameObject ThousandObject;
	
	private int LastACount = 0;
	private int ACount = 0;
	private int LastTenCount = 0;
	private int TenCount = 0;
	private int LastHundredCount = 0;
	private int HundredCount = 0;
	private int LastThousandCount = 0;
	private int ThousandCount = 0;

	/// <summary>
	/// Running total. It already includes the count - 1 jump added by ChangeEnemyCount(int), so it
	/// can be ahead of the digits on screen until the queued step runs.
	/// </summary>
	public int inCount = 0;

	private FightEnemyCount AfightEnemyCount;
	private FightEnemyCount TenfightEnemyCount;
	private FightEnemyCount HundredfightEnemyCount;
	private FightEnemyCount ThousandfightEnemyCount;

	public static FightEnemyCountManager _self;

	/// <summary>
	/// Only the number of entries matters, since each one is a pending +1 step. The stored values
	/// are never read.
	/// </summary>
	private List<int> ListInt = new List<int>();  
	/// <summary>
	/// True while no step is in progress. It is set false when a step starts, and true again only
	/// when the queue is found empty.
	/// </summary>
	private bool isBool = true;

	void Awake (){
	
		// Set in Awake so other scripts can reach the instance, and the digit rollers, before any
		// Start runs. It is cleared in OnDestroy.
		_self = this;

		AfightEnemyCount = AObject.GetComponent<FightEnemyCount>();
		TenfightEnemyCount = TenObject.GetComponent<FightEnemyCount>();
		HundredfightEnemyCount = HundredObject.GetComponent<FightEnemyCount>();
		ThousandfightEnemyCount = ThousandObject.GetComponent<FightEnemyCount>();

		AfightEnemyCount.AddEventListener("ACountEvent", ACountEventHandler);
	}

	public void setChangeEnemtCount()
	{
		ListInt.Add(inCount);

		if(isBool)
		{
			isBool = false;
			ChangeEnemyCount();
		}
		
	}

	public void ChangeEnemyCount(int count)
	{
		// Example: inCount 9 and count 3 give 11 here, and the queued step brings it to 12, so the
		// net change equals count.
		inCount = inCount + (count - 1);
		setChangeEnemtCount();
	}

	private void ChangeEnemyCount()
	{
		if(ListInt.Count <= 0)
		{
			isBool = true;
			return;
		}
		ListInt.RemoveAt(0);
		inCount ++;
		// Saved so the end of the method can tell whether the ones roller was started.
		int previousACount = LastACount;
		
		if(inCount >= 10000)
		{
			return;
		}
		else if(inCount >= 1000 && inCount < 10000)
		{
			// Digits come from integer division: 2345 gives thousands 2, hundreds 3, tens 4 and
			// ones 5.
			ThousandCount = Mathf.FloorToInt(inCount / 1000);
			HundredCount = Mathf.FloorToInt((inCount - 1000 * ThousandCount) / 100);
			TenCount = Mathf.FloorToInt((inCount - 1000 * ThousandCount - 100 * HundredCount) / 10);
			ACount = inCount % 10;
			
			if(LastACount != ACount)
			{
				AfightEnemyCount.startEnemyMoveCount(ACount);
				LastACount = ACount;
			}
			if(LastTenCount != TenCount)
			{
				TenfightEnemyCount.startEnemyMoveCount(TenCount);
				LastTenCount = TenCount;
			}
			if(LastHundredCount != HundredCount)
			{
				HundredfightEnemyCount.startEnemyMoveCount(HundredCount);
				LastHundredCount = HundredCount;
			}
			if(LastThousandCount != ThousandCount)
			{
				ThousandfightEnemyCount.startEnemyMoveCount(ThousandCount);
				LastThousandCount = ThousandCount;
			}
		}
		else if(inCount >= 100 && inCount < 1000)
		{
			HundredCount = Mathf.FloorToInt(inCount / 100);
			TenCount = Mathf.FloorToInt((inCount - 100 * HundredCount) / 10);
			ACount = inCount % 10;
			
			if(LastACount != ACount)
			{
				AfightEnemyCount.startEnemyMoveCount(ACount);
				LastACount = ACount;
			}
			if(LastTenCount != TenCount)
			{
				TenfightEnemyCount.startEnemyMoveCount(TenCount);
				LastTenCount = TenCount;
			}
			if(LastHundredCount != HundredCount)
			{
				HundredfightEnemyCount.startEnemyMoveCount(HundredCount);
				LastHundredCount = HundredCount;
			}
		}
		else if(inCount >= 10 && inCount < 100)
		{
			TenCount = Mathf.FloorToInt(inCount / 10);
			ACount = inCount % 10;
			
			if(LastACount != ACount)
			{
				AfightEnemyCount.startEnemyMoveCount(ACount);
				LastACount = ACount;
			}
			if(LastTenCount != TenCount)
			{
				TenfightEnemyCount.startEnemyMoveCount(TenCount);
				LastTenCount = TenCount;
			}
		}
		else
		{
			ACount = inCount % 10;
			
			if(LastACount != ACount)
			{
				AfightEnemyCount.startEnemyMoveCount(ACount);
				LastACount = ACount;
			}
		}

		// No ones roll was started, so no ACountEvent will arrive. The next queued step runs now,
		// recursively.
		if(LastACount == previousACount)
		{
			ChangeEnemyCount();
		}
	}

	private void ACountEventHandler(object obj, ClientEventArgs ca)
	{
		int number = (int)ca.data;

		if(number == 10)
		{
			ChangeEnemyCount();	
		}
	}
	
	void OnDestroy()
	{
		AObject = null;
		TenObject = null;
		HundredObject = null;
		
		AfightEnemyCount = null;
		TenfightEnemyCount = null;
		HundredfightEnemyCount = null;
		
		TenCount = 0;
		inCount = 0;
		HundredCount = 0;
		
		_self = null;
	}
}
