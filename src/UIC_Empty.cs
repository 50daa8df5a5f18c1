/*
 * Screen that hides the shared common bar whenever it is entered.
 */
using UnityEngine;

public class UIC_Empty : UIC 
{

	public UIC_0_Common mCommon;

	protected override void OnEnter()
	{
		base.OnEnter();
		mCommon.SetVisible(false); 
	}


  }
