/*
 * Holds links from the notice panel to the root view and to its monster-full and stamina-purchase
 * dialogs, and drops them on destroy.
 */
using UnityEngine;

public class NoticeShow : MonoBehaviour {
	public CarbonInfoShow ROOT;
	public ShowMonsterIsFull SMIF;
	public ShowBuySpirit SBS;
	
	void OnDestroy()
	{
		ROOT=null;
		SMIF=null;
		SBS=null;
	}
}
