using UnityEngine;

/// <summary>
/// Prop cell that holds a reference to its game object and its info.
/// </summary>
public class PropCell : MonoBehaviour
{
    public UISprite SelectedSprite;
    public UISprite QualitySprite;

    public GameObject PropItem;

    /// <summary>
    /// Set when the cell is filled. The inventory window compares it with the selected item number
    /// to show or hide SelectedSprite.
    /// </summary>
    public string PropNo = string.Empty;

    private void Awake()
    {
        // Keeps the selection highlight centred on the cell at a fixed z of -5.
        SelectedSprite.transform.localPosition = new Vector3(0, 0, -5);
    }

    private void OnDestroy()
    {
        SelectedSprite = null;
        QualitySprite = null;
        PropItem = null;
    }
}
