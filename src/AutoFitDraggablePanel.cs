/*
 * Sets this panel's clip height to 960 divided by the screen scale and moves the object to the
 * world origin. This runs at Start and again 0.002 seconds later.
 */
using UnityEngine;

public class AutoFitDraggablePanel : MonoBehaviour {

    void Start ()
	{
        // reset once
		DoResetPanelClip();

		Invoke("DoResetPanelClip",0.002f);
	}

    void DoResetPanelClip()
    {
        UIPanel p = gameObject.GetComponent<UIPanel>();
        Vector3 v = transform.position;

        v.y = 0;

        if (p != null)
        {
            Vector4 s = p.clipRange;

            float screenHeigth = Screen.height;

			// A scale of 0 falls back to 1 to avoid dividing by zero. For example, scale 1.5 gives
			// a clip height of 640.
			float definedRectHeigth =  960 / ( ScreenAutoManager.Instance.GetScale()!=0?ScreenAutoManager.Instance.GetScale():1 );

			s.w = definedRectHeigth;

			p.clipRange = s;
        }
        
        // The object is moved to the origin whether or not a UIPanel is present.
        transform.position = Vector3.zero;

        p = null;
    }

}
