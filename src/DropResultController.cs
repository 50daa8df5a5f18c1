/*
 * Shows a sweep's rewards one block at a time. init clears the grid and hides the buttons, and
 * oneByOne creates a DropIconController for the current reward with complete as its callback.
 * complete advances index and calls oneByOne again until every reward is shown, and then the
 * buttons reappear.
 */
using UnityEngine;

public class DropResultController : MonoBehaviour
{
    public UIDraggablePanel panel;

    public GameObject DropPrefab;

    public GameObject UIGrid;

    public UIImageButton SwipeCompleteButton;

    public UIImageButton CloseButton;

    int index = 0;

    SweepResp resp;

    UICOC mUICOC;

    /// <summary>
    /// Y position for the next block; ClearUIGridChildren resets it to 140.
    /// </summary>
    int height = 140;

	void Start()
    {
        UIEventListener.Get(SwipeCompleteButton.gameObject).onClick += SwipeCompleteHandler;
        UIEventListener.Get(CloseButton.gameObject).onClick += SwipeCompleteHandler;
    }

    void OnDestroy()
    {
        index = 0;
        ClearUIGridChildren();
        UIEventListener.Get(SwipeCompleteButton.gameObject).onClick -= SwipeCompleteHandler;
        UIEventListener.Get(CloseButton.gameObject).onClick -= SwipeCompleteHandler;
        DropPrefab = null;
        UIGrid = null;
        SwipeCompleteButton = null;
        CloseButton = null;
    }

    void SwipeCompleteHandler(GameObject go)
    {
        ClearUIGridChildren();
        this.gameObject.SetActive(false);
    }

    public void init(SweepResp resp)
    {
        this.resp = resp;
        mUICOC = this.UIGrid.GetComponent<UICOC>();

        ClearUIGridChildren();

        mUICOC.enabled = true;

        SwipeCompleteButton.gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(false);
        oneByOne(resp);

    }

    
    void oneByOne(SweepResp resp)
    {
        if (index < resp.getRewardListCount())
        {
            SweepRewardRe reward = resp.getRewardList()[index] as SweepRewardRe;

            int itemCount = reward.getDropItemListCount();

            int lineCount = itemCount % 5 == 0 ? itemCount / 5 : itemCount / 5 + 1;
            GameObject drop = GameObject.Instantiate(DropPrefab) as GameObject;
            drop.transform.parent = UIGrid.transform;
            drop.transform.localPosition = new Vector3(0, height, 0);
            drop.transform.localScale = Vector3.one;
            // Each block takes 140 units plus 120 per row: a first reward with 7 items sits at y =
            // 140 and moves height to -240.
            height = height - 140 - 120 * lineCount;
            DropIconController controller = drop.GetComponent<DropIconController>();


            // Recentring starts with the third block; index + 1 below is the one-based sweep
            // number shown in that block's label.
            if (index > 1)
            {
                mUICOC.Recenter(index);
            }

            controller.init(reward, index + 1, complete);
        }
        else
        {
            // Once all rewards are shown, the grid centring component is turned off and both
            // buttons become active.
            mUICOC.enabled = false;
            SwipeCompleteButton.gameObject.SetActive(true);
            CloseButton.gameObject.SetActive(true);
        }
    }

    void complete()
    {
        index++;
        oneByOne(resp);
    }

    void ClearUIGridChildren()
    {
        index = 0;
        height = 140;
        // Destroy takes effect after the current frame, so childCount stays constant and the loop
        // reaches every child.
        for (int i = 0; i < UIGrid.transform.childCount; i++)
        {
            Destroy(UIGrid.transform.GetChild(i).gameObject);
        }
        panel.ResetPosition();
    }

    void Update()
    {

    }
}
