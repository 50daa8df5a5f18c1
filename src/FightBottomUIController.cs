using UnityEngine;

/// <summary>
/// The heroes' HP bars at the bottom of the battle screen, one per hero position: a slider filled
/// to HP / max HP and a "hp/max" label. After InitUpdateEvent each HP change of a hero redraws
/// its bar.
/// </summary>
public class FightBottomUIController : MonoBehaviour
{
    [System.Serializable]
    public class HeroValueBar
    {
        public UISlider m_HPBar;
        public UILabel m_HPLabel;
        /// <summary>Where the HP change numbers of this hero pop up.</summary>
        public Transform m_HPBarCenter;
    }

    public HeroValueBar[] m_HeroValueBars;

    public void InitHpData(int index, int currentHp, int maxHp)
    {
        HeroValueBar bar = m_HeroValueBars[index];
        bar.m_HPBar.sliderValue = maxHp > 0 ? Mathf.Clamp01((float)currentHp / maxHp) : 0;
        bar.m_HPLabel.text = currentHp + "/" + maxHp;
    }

    public void InitUpdateEvent()
    {
        FightDataService.Instance.mOnChangeHp += OnChangeHp;
    }

    void OnChangeHp(int pos, int amount)
    {
        InitHpData(pos, FightDataService.Instance.MCurrentHp[pos], FightDataService.Instance.MMaxHp[pos]);
    }

    void OnDestroy()
    {
        FightDataService.Instance.mOnChangeHp -= OnChangeHp;
    }
}
