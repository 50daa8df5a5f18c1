using UnityEngine;

/// <summary>
/// What a hero cell of the evolution picker carries (not the config row HeroItemData): the hero's
/// head sprite and its soldier type, set when the cell is filled and read by the evolution panel.
/// </summary>
public class heroItemData : MonoBehaviour
{
	private string mHead;
	private string mSoldier;

	public void SetHead(string head)
	{
		mHead = head;
	}

	public string GetHead()
	{
		return mHead;
	}

	public void SetSoldier(string soldier)
	{
		mSoldier = soldier;
	}

	public string GetSoldier()
	{
		return mSoldier;
	}
}
