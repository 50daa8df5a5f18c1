// Stand-in of NGUI's UIInput: an input field that holds its text and shows it on its label; typing is set by code or the console.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The label that shows the text (the first label below the input if not set).</summary>
    [HideInInspector] public UILabel label;

    [SerializeField] string mText = "";
    bool mSelected;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            UpdateLabel();
        }
    }

    /// <summary>Whether the input has the focus; changing it sends OnSelect to the object, as UICamera does.</summary>
    public bool selected
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            gameObject.SendMessage("OnSelect", value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnSelect(bool isSelected)
    {
        mSelected = isSelected;
    }

    void UpdateLabel()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null) label.text = label.password ? new string('*', mText.Length) : mText;
    }
}
