using UnityEngine;

/// <summary>
/// The effect that follows the player's finger over the fight board. Each frame it moves to the
/// pointer, turned into world units by the fight UI camera; SoldierFormation reads that point to
/// find the soldier under the finger while a drag chain is drawn.
/// </summary>
public class CursorEffect : MonoBehaviour
{
    public static CursorEffect Instance;

    public Camera uiCamera;

    public Vector3 CursorPosition
    {
        get { return transform.position; }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        Vector3 p = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
