using UnityEngine;

/// <summary>
/// One bar of an enemy's HP/MP bar pair: a slider filled to value / maximum. The HP bar shows the
/// health left; the MP bar shows how far the next attack has charged.
/// </summary>
public class HpBar : MonoBehaviour
{
    public UISlider mSlider;

    private int mMaxValue = 1;

    /// <summary>
    /// Sets the maximum and shows the bar at value.
    /// </summary>
    public void Init(int maxValue, int value)
    {
        mMaxValue = Mathf.Max(1, maxValue);
        UpdateBarData(value);
    }

    public void UpdateBarData(int value)
    {
        mSlider.sliderValue = Mathf.Clamp01((float)value / mMaxValue);
    }

    /// <summary>
    /// The owner is gone: the bar empties.
    /// </summary>
    public void End()
    {
        mSlider.sliderValue = 0;
    }
}
