/*
 * Holds the assigned parts of one shelf book (slider, three equipment slots, level, name, troop
 * and color widgets) read by BookShelfController, and clears them when destroyed.
 */
using UnityEngine;

public class BookShelfItem : MonoBehaviour {
    public GameObject Slider;
    public GameObject Equip0;
    public GameObject Equip1;
    public GameObject Equip2;
    public UILabel Level;
    public GameObject LevelKuang;
    public UILabel HeroName;
    public UISprite Troops;
    public UISprite Color_Label;

    void OnDestroy()
    {
        Slider = null;
        Equip0 = null;
        Equip1 = null;
        Equip2 = null;
        Level = null;
        LevelKuang = null;
        HeroName = null;
        Troops = null;
        Color_Label = null;
    }
}
