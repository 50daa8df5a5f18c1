// Stand-in of NGUI's UISlider: holds a value from 0 to 1 (optionally in steps) and reports changes; a drag moves it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

    /// <summary>The bar that shows the value (drawn by nothing here).</summary>
    public Transform foreground;
    /// <summary>Number of allowed values; below 2 the value is continuous.</summary>
    public int numberOfSteps = 0;
    /// <summary>Drag distance that spans the whole bar.</summary>
    public Vector2 fullSize = new Vector2(200f, 20f);
    public OnValueChange onValueChange;

    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get
        {
            float v = rawValue;
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return v;
        }
        set
        {
            float before = sliderValue;
            rawValue = Mathf.Clamp01(value);
            if (before != sliderValue && onValueChange != null) onValueChange(sliderValue);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled) sliderValue = rawValue + delta.x / Mathf.Max(1f, fullSize.x);
    }
}
