/*
 * Attaches a guide arrow to a UI element and reports the first click to a UGNotifyRoot along with
 * this element's type; the component then removes itself. Init instantiates a fresh copy of the
 * arrow prefab under arrowRoot, and DelayActive activates it after delaySec. Destroying the
 * component also destroys the arrow.
 */
using UnityEngine;

public class UGANotify : MonoBehaviour { 
    public UGNotifyRoot Root;
	public int type;
    public GameObject arrow;
    private bool hasClicked = false;

    void OnDestroy()
    { 
        Destroy(arrow); 
        this.Root = null;  
        this.arrow = null;   
    }  

	public void Init(UGNotifyRoot root, int pType, GameObject pArrow, Transform arrowRoot, Vector3 pos, Vector3 ang, Vector3 scale, float delaySec)
    {
        
        Root = root;
		type = pType;
        // A repeated Init replaces the earlier arrow instead of adding a second one.
        if (arrow != null)
        {
            Destroy(arrow);
            arrow = null;
        }
        
        arrow = Instantiate(pArrow) as GameObject;
        
        arrow.transform.parent = arrowRoot;
        arrow.transform.localPosition = pos;
        arrow.transform.localEulerAngles = ang;
        arrow.transform.localScale = scale;
        arrow.AddComponent<DelayActive>().SetDelay(delaySec);
	}
	 
	void OnClick()
    {
		if (Root != null && !hasClicked)
		{
			Root.NotifyOnClick(this.gameObject, type); 
			// ClearAll destroys this component, so later clicks no longer reach the root.
			ClearAll();
		}
	}

	public void ClearAll()
	{
		Root = null;
        Destroy(this);
	}

    private void RecordClick()
    {
        hasClicked = true;
        // While hasClicked is set, OnClick does nothing, until EnableClick clears it.
        Invoke("EnableClick", TaijiTools.IgnoreClickSec * Time.timeScale);
    }

    private void EnableClick()
    {
        hasClicked = false;
    }

}
