/*
 * Holds one equipment slot's widgets, toggled by BookShelfController per slot state; references
 * are cleared on destroy.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour {
    public GameObject Can;
    public UISprite Kuang;
    public GameObject Mix;
    public UISprite Sprite;
    public GameObject Wei;
    public GameObject Wu;

    void OnDestroy()
    {
        Can = null;
        Kuang = null;
        Mix = null;
        Sprite = null;
        Wei = null;
        Wu = null;
    }
}
