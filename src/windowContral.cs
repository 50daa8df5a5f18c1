using UnityEngine;

/// <summary>
/// The hero window of the evolution panel: once AddItem has built its cells, ItemAddListener makes
/// a click on a cell pick that cell's hero as the main hero of the panel (mSoldierUIControl).
/// </summary>
public class windowContral : MonoBehaviour
{
	public SoldierUIControl mSoldierUIControl;

	public void ItemAddListener()
	{
		foreach (GameObject item in AddItem.itemList)
		{
			UIEventListener.Get(item).onClick = OnItemClick;
		}
	}

	private void OnItemClick(GameObject item)
	{
		mSoldierUIControl.setMainHeroData(item.GetComponent<heroItemData>());
	}
}
