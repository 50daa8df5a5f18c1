/*
 * Shows a hero's level, HP and attack before and after a change, plus an experience bar. SetValues
 * needs at least six labels: 0 and 1 take the old and new level as level/max, 2 and 3 the old and
 * new HP, and 4 and 5 the old and new attack.
 */
using UnityEngine;

public class HeroLevelChanges : MonoBehaviour
{
	public UILabel[] m_Labels;
	public UISlider m_ExpSlider;
	private void OnDestroy()
	{
		for (int i = 0; i < this.m_Labels.Length; i++)
		{
			this.m_Labels[i] = null;
		}
		this.m_Labels = null;
		this.m_ExpSlider = null;
	}
	public void SetValues(int iOldLv, int iOldLvMax, int iNewLv, int iNewLvMax, int iOldHp, int iNewHp, int iOldAtk, int iNewAtk, float expSliderValue)
	{
		this.m_Labels[0].text = iOldLv.ToString() + "/" + iOldLvMax.ToString();
		this.m_Labels[1].text = iNewLv.ToString() + "/" + iNewLvMax.ToString();
		this.m_Labels[2].text = iOldHp.ToString();
		this.m_Labels[3].text = iNewHp.ToString();
		this.m_Labels[4].text = iOldAtk.ToString();
		this.m_Labels[5].text = iNewAtk.ToString();
		this.m_ExpSlider.sliderValue = expSliderValue;
	}
}
