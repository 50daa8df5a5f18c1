/*
 * On Awake, sets this object's x and y scale to the screen scale and keeps z at 1.
 */
using UnityEngine;

public class AutoFitUIGridItem : MonoBehaviour {

    void Awake()
    {
        this.gameObject.transform.localScale = new Vector3(ScreenAutoManager.Instance.GetScale(), ScreenAutoManager.Instance.GetScale(), 1);
    }
}
