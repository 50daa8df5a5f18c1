// Stand-in of NGUI's UIImageButton: switches its target sprite between the normal, hover and pressed sprite names.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    /// <summary>The sprite to switch (the first sprite on or below the button if not set).</summary>
    [HideInInspector] public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;

    bool mHover;

    /// <summary>Whether the button takes input: its collider's enabled state.</summary>
    public bool isEnabled
    {
        get
        {
            Collider c = NGUITools.Existing<Collider>(gameObject);
            return c != null && c.enabled;
        }
        set
        {
            Collider c = NGUITools.Existing<Collider>(gameObject);
            if (c != null) c.enabled = value;
            Show(normalSprite);
        }
    }

    void OnEnable() { Show(mHover ? hoverSprite : normalSprite); }

    void OnHover(bool isOver)
    {
        mHover = isOver;
        if (enabled) Show(isOver ? hoverSprite : normalSprite);
    }

    void OnPress(bool pressed)
    {
        if (enabled) Show(pressed ? pressedSprite : mHover ? hoverSprite : normalSprite);
    }

    void Show(string sprite)
    {
        if (string.IsNullOrEmpty(sprite)) return;
        if (target == null) target = GetComponentInChildren<UISprite>();
        if (target != null) target.spriteName = sprite;
    }
}
