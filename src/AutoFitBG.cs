/*
 * Asks ScreenAutoManager to fit this background's width to the screen when the object wakes.
 */
using UnityEngine;

public class AutoFitBG : MonoBehaviour {

    void Awake()
    {
        ScreenAutoManager.Instance.AutoFitWidthBG(this.gameObject);
    }
       
}
