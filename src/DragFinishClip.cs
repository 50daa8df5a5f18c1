/*
 * Plays a sound when the snapping list settles on a different entry from the last one, at the
 * volume stored in PlayerPrefsManager.
 */
using UnityEngine;

public class DragFinishClip : MonoBehaviour {
    //当音乐触发停止滑动时播放的音乐
    public AudioClip DragClip;

    private UICOC coc;
    private int selectIndex = 0;
	// Use this for initialization
	void Start () {
        coc = this.gameObject.GetComponent<UICOC>();
        
	}
    void OnDestroy() {
        DragClip = null;
        coc = null;
    }
	
	public void DragFinished () {
        int Index = coc.GetSelectIndex();
        // selectIndex starts at 0, so settling on entry 0 first stays silent.
        if (Index != selectIndex)
        {
            selectIndex = Index;
            if (DragClip != null)
            {
                NGUITools.PlaySound(DragClip, PlayerPrefsManager.Instance.GetSoundVoume());
            }
        }
	}
}
