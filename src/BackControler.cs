/*
 * Stretches the Top and Bottom sprites to a 1500 by 2000 scale on screens narrower than 3:4, and
 * leaves them as they are otherwise.
 */
using UnityEngine;

public class BackControler : MonoBehaviour {

    public UISprite Top;
    public UISprite Bottom;
    void Awake()
    {
        float scale = ScreenAutoManager.Instance.GetScale();

        // For example, 640×960 gives 0.667, below 0.75, so the sprites are stretched. 768×1024 is
        // exactly 0.75 and returns without changes.
        if ((float)Screen.width / (float)Screen.height >= (float)3 / (float)4)
        {
            return;
        }
        else 
        {
            Top.transform.localScale = new Vector3(1500, 2000, 1);
            Bottom.transform.localScale = new Vector3(1500, 2000, 1);
        }
    }
}
