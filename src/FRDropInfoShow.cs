/*
 * Fills a fixed row of treasure icons from a drop list, or shows a notice when the list is empty.
 * A null list leaves the whole display untouched.
 */
using UnityEngine;

public class FRDropInfoShow : MonoBehaviour
{
	public GameObject			mNoDropNotice;
	public GameObject			mDropItemObject;
	public TreasureIcon[]		mDropItems;
	
	public void InitDropItems(System.Collections.Generic.List<object> list)
	{
		if (list == null)
		{
			return;
		}
		
		if (list.Count == 0)
		{
			this.mNoDropNotice.SetActive(true);
			return;
		}
		
		this.mNoDropNotice.SetActive(false);
		// Entries beyond the icon array are ignored. Icons beyond the list's length keep whatever
		// active state they already had.
		for (int i = 0; i < list.Count; i++)
		{
			if (i >= this.mDropItems.Length)
			{
				break;
			}
			
			DropItemInfoRe tvDropItem = list[i] as DropItemInfoRe;
			this.mDropItems[i].init(tvDropItem.getItemType(), tvDropItem.getNo().ToString(), tvDropItem.getNum(), false);
			this.mDropItems[i].gameObject.SetActive(true);
		}
	}
}
