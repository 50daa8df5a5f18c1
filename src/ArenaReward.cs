/*
 * Builds a scrolling list of arena reward tiers for one stage and hides the panel when a close or
 * enter button is clicked. InitItems sets the stage title and reads the stage's tiers from
 * XMLManager. It then destroys the rows from the previous call and creates one row per tier from
 * heroPrefab. The first three rows show a medal sprite and the others show rank-range text.
 * Finally it re-lays out the grid. areanRewardList owns the rows so that the next call can remove
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaReward : NotifyOnClickRoot
{
    public GameObject UIROOT;
    public UILabel title;
    public GameObject heroPrefab;
    public UIGrid itemGrid;
    List<GameObject> areanRewardList = new List<GameObject>();
    private bool mIgnoreEnterRequest = false;
    private float mIgnoreEnterRequestDuration = 6.0f;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // The panel is shown on Awake and again on every InitItems call.
        this.UIROOT.gameObject.SetActive(true);
    }

    /// <summary>
    /// Inits the items.物品的初始化
    /// </summary>
    /// <param name="rankNo">Rank no.</param>
    public void InitItems(string rankNo)
    {
        this.UIROOT.gameObject.SetActive(true);
        // Scrolls back to the top. This requires the grid's parent to carry a UIDraggablePanel
        // with a vertical scroll bar; without one, GetComponent returns null and this line throws.
        this.itemGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;


        // rankNo is the stage number as a string and uses the same stage-to-text table as
        // ArenaFightResult. Any other string leaves the previous title.
        switch (rankNo)
        {
            case "1":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-18");
                break;
            case "2":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-16");
                break;
            case "3":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-14");
                break;
            case "4":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-12");
                break;
            case "5":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-4");
                break;
            case "6":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-6");
                break;
            case "7":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-8");
                break;
            case "8":
                this.title.text = LocalizationManager.Instance.GetLocText("4-77-10");
                break;
        }
        ArenaRewadItem itemVO = new ArenaRewadItem();
        // The tier data comes from the XML reward table, keyed by the same stage string.
        itemVO = XMLManager.Instance.ArenaGymRankRewardXmlClass.GetArenaItemData(rankNo);
        for (int i = 0; i < this.areanRewardList.Count; i++)
        {
            // Destroy takes effect only at the end of the frame. Unparenting first keeps the old
            // rows out of the grid's children when Reposition runs below.
            this.areanRewardList[i].transform.parent = null;
            Destroy(this.areanRewardList[i]);
        }
        areanRewardList = new List<GameObject>();
        for (int i = 0; i < itemVO.itemList.Count; i++)
        {
            var instanceObj = Instantiate(heroPrefab) as GameObject;
            // Rows are named by index, e.g. "0", "1", ..., "10".
            instanceObj.name = i.ToString();
            instanceObj.transform.parent = this.itemGrid.transform;
            instanceObj.transform.localPosition = Vector3.zero;
            instanceObj.transform.localScale = Vector3.one;
            instanceObj.SetActive(true);
            // The labels take reward entries in the order 1, 0, 2. Every tier must have at least
            // three reward entries or these lines throw.
            instanceObj.transform.FindChild("LabelPrize1").GetComponent<UILabel>().text = itemVO.itemList[i].itemRewardList[1].RewardAmount.ToString();
            instanceObj.transform.FindChild("LabelPrize2").GetComponent<UILabel>().text = itemVO.itemList[i].itemRewardList[0].RewardAmount.ToString();
            instanceObj.transform.FindChild("LabelPrize3").GetComponent<UILabel>().text = itemVO.itemList[i].itemRewardList[2].RewardAmount.ToString();
            // Rows 0 to 2 show a medal background and hide the rank text. Later rows do the
            // reverse.
            if (i < 3)
            {
                instanceObj.transform.FindChild("GameObject/bg").gameObject.SetActive(true);
                instanceObj.transform.FindChild("LabelRankNo").gameObject.SetActive(false);
                switch (i)
                {
                    case 0:
                        instanceObj.transform.FindChild("GameObject/bg").GetComponent<UISprite>().spriteName = "jingjichang_73";
                        break;
                    case 1:
                        instanceObj.transform.FindChild("GameObject/bg").GetComponent<UISprite>().spriteName = "jingjichang_82";
                        break;
                    case 2:
                        instanceObj.transform.FindChild("GameObject/bg").GetComponent<UISprite>().spriteName = "jingjichang_93";
                        break;
                }

                // Resizes the background to the native size of whichever medal sprite was just
                // set.
                instanceObj.transform.FindChild("GameObject/bg").GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                instanceObj.transform.FindChild("GameObject/bg").gameObject.SetActive(false);
                instanceObj.transform.FindChild("LabelRankNo").gameObject.SetActive(true);
                // Rank text, e.g. for tiers [1,1], ..., [4,4], [5,10], [11,20]: a single-rank tier
                // such as 4 uses "4-77-27" with 4. The last row uses "4-77-28" with only its
                // minimum, 11. Other ranges use "4-77-26" with both ends, 5 and 10.
                if (itemVO.itemList[i].RankMin == itemVO.itemList[i].RankMax)
                {
                    instanceObj.transform.FindChild("LabelRankNo").GetComponent<UILabel>().text = string.Format(LocalizationManager.Instance.GetLocText("4-77-27"), itemVO.itemList[i].RankMin);
                }
                else if (i == itemVO.itemList.Count - 1)
                {
                    instanceObj.transform.FindChild("LabelRankNo").GetComponent<UILabel>().text = string.Format(LocalizationManager.Instance.GetLocText("4-77-28"), itemVO.itemList[i].RankMin);
                }
                else
                {
                    instanceObj.transform.FindChild("LabelRankNo").GetComponent<UILabel>().text = string.Format(LocalizationManager.Instance.GetLocText("4-77-26"), itemVO.itemList[i].RankMin.ToString(), itemVO.itemList[i].RankMax.ToString());
                }
            }
            this.areanRewardList.Add(instanceObj);
        }
        // With name sorting on, the row named "10" would sort before "2". Turning it off keeps the
        // rows in the order they were added.
        itemGrid.transform.GetComponent<UIGrid>().sorted = false;
        this.itemGrid.Reposition();
    }


    public override void NotifyOnClick(GameObject sender)
    {
        // The base handler runs first, before this panel reacts.
        base.NotifyOnClick(sender);

        // Matching uses Contains, so any sender whose name includes "CloseBtn" counts. Closing
        // also clears the NPCHelp flag, while "EnterBtn" only hides the panel.
        if (sender.name.Contains("CloseBtn"))
        {
            //关闭新手指引
            Client.Instance().Data.NPCHelp = false;//判断新手是否已经指引过
            this.UIROOT.gameObject.SetActive(false);
        }

        else if (sender.name.Contains("EnterBtn"))
        {
            this.UIROOT.gameObject.SetActive(false);
        }
    }
}
