// Stand-in of NGUI's UIDragPanelContents: passes presses and drags on an item to the draggable panel it belongs to.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    /// <summary>The panel to move (the nearest one above if not set).</summary>
    [HideInInspector] public UIDraggablePanel draggablePanel;

    bool Ready()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        return enabled && gameObject.activeInHierarchy && draggablePanel != null;
    }

    void OnPress(bool pressed)
    {
        if (Ready()) draggablePanel.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (Ready()) draggablePanel.Drag(delta);
    }
}
