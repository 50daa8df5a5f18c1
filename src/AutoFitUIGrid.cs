/*
 * On Awake, scales the grid's cell size by the screen scale and re-lays out its children, e.g. a
 * 100-unit cell becomes 80 at scale 0.8.
 */
using UnityEngine;

public class AutoFitUIGrid : MonoBehaviour {

    void Awake()
    {
        UIGrid g = GetComponent<UIGrid>();
        g.cellWidth = g.cellWidth * ScreenAutoManager.Instance.GetScale();
        g.cellHeight = g.cellHeight * ScreenAutoManager.Instance.GetScale();
        g.Reposition();
    }
}
