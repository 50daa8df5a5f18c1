// Stand-in of NGUI's UICheckbox: an on/off state that a click toggles; radio groups share a radioButtonRoot.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    /// <summary>Shown (alpha 1) when checked, hidden (alpha 0) when not.</summary>
    [HideInInspector] public UISprite checkSprite;
    /// <summary>Checkboxes below the same root form a radio group: checking one unchecks the others.</summary>
    [HideInInspector] public Transform radioButtonRoot;
    public bool startsChecked = true;
    /// <summary>Whether a click may uncheck a radio button.</summary>
    public bool optionCanBeNone = false;
    [HideInInspector] public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    [SerializeField] bool mChecked;
    bool mSet;

    public bool isChecked
    {
        get { return mChecked; }
        set { Set(value); }
    }

    void Start()
    {
        // The starting state applies unless code set one before.
        if (!mSet) Set(startsChecked, true);
    }

    void OnClick()
    {
        if (!enabled) return;
        if (radioButtonRoot != null && !optionCanBeNone) isChecked = true;
        else isChecked = !isChecked;
    }

    void Set(bool state, bool force = false)
    {
        mSet = true;
        if (mChecked == state && !force) return;
        mChecked = state;
        if (state && radioButtonRoot != null)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        }
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        if (onStateChange != null) onStateChange(state);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
    }
}
