/*
 * Fills one sweep result block. init writes the labels, lays out a five-column slot grid and
 * creates one hidden icon per dropped item, then starts moveEffect. moveEffect reveals the icons
 * one every quarter second and calls the completion callback after the last one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropIconController : MonoBehaviour
{
    public delegate void EventComplete();


    public GameObject DropIconPrefab;

    public GameObject DropIconParent;

    public UILabel ExpLabel;

    public UILabel GoldLabel;

    public UILabel NumLabel;

    public GameObject FengeSprite;

    private int _index = 0;

    private List<Vector3> dropIconPosList = new List<Vector3>();

    private List<GameObject> dropIconList = new List<GameObject>();

    /// <summary>
    /// Callback supplied by init and invoked once, after moveEffect has revealed all icons.
    /// </summary>
    private EventComplete _onComplete;

	void Start()
    {

    }
    void OnDestroy()
    {
        _index = 0;
        DropIconPrefab = null;
        DropIconParent = null;
        ExpLabel = null;
        GoldLabel = null;
        NumLabel = null;
        FengeSprite = null;
    }

    /// <summary>
    /// 扫荡界面初始化数据
    /// </summary>
    /// <param name="reward">返回值对象</param>
    /// <param name="index">扫荡次数</param>
    public void init(SweepRewardRe reward, int index, EventComplete complete)
    {
        // The localized text is a format string that receives the sweep number passed as index.
        NumLabel.text = string.Format(LocalizationManager.Instance.GetLocText("53-1-3"), index);
        ExpLabel.text = reward.getDropExp().ToString();
        GoldLabel.text = reward.getDropCoin().ToString();
        this._onComplete = complete;

        int itemCount = reward.getDropItemListCount();

        dropIconPosList.Clear();
        dropIconList.Clear();
        _index = 0;

        // Number of five-wide rows, rounded up: 7 items give 2 rows, 5 give 1 and 0 give 0.
        int lineCount = itemCount % 5 == 0 ? itemCount / 5 : itemCount / 5 + 1;

        // The separator moves 110 units lower for each extra row: 2 rows put it at y = -190, while
        // 0 rows put it at y = 30.
        FengeSprite.transform.localPosition = new Vector3(FengeSprite.transform.localPosition.x, -80 - (lineCount - 1) * 110, FengeSprite.transform.localPosition.z);


        for (int i = 0; i < lineCount; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Slots run from x = -230 to 230 in steps of 115, and each row drops by 115. The
                // list therefore holds a multiple of five positions, enough for every item index.
                Vector3 pos = new Vector3(-230 + j * 115, -115 * i, 0);
                dropIconPosList.Add(pos);
            }
        }
        Debug.LogError("扫荡掉落长度：" + itemCount);

        for (int i = 0; i < itemCount; i++)
        {
            GameObject icon = GameObject.Instantiate(DropIconPrefab) as GameObject;
            icon.transform.parent = DropIconParent.transform;
            icon.SetActive(false);
            icon.transform.localPosition = dropIconPosList[i];
            dropIconList.Add(icon);

            DropItemInfoRe item = reward.getDropItemReList()[i] as DropItemInfoRe;

            byte mainType = item.getItemType();
            int itemNo = item.getNo();
            int num = item.getNum();
            // True for the first three columns of each row and false for the last two.
            bool isNeedDestroy = i % 5 > 2 ? false : true;

            UIPanel panel = icon.GetComponent<UIPanel>();
            if (panel != null)
            {
                Destroy(panel);
            }

            icon.GetComponent<TreasureIcon>().init((byte)mainType, itemNo.ToString(), num, false, true, isNeedDestroy, true);
        }

        StartCoroutine(moveEffect());
    }

    IEnumerator moveEffect()
    {
        // _index starts from 0, because init resets it on each call.
        while (_index < this.dropIconList.Count)
        {
            GameObject dropIcon = dropIconList[_index];
            Vector3 desPos = dropIcon.transform.localPosition;
            // Each icon starts at the parent's origin at 0.3 scale, then tweens to its stored slot
            // and to full size over 0.25 seconds with spring easing.
            dropIcon.transform.localPosition = Vector3.zero;
            dropIcon.transform.localScale = new Vector3(0.3f, 0.3f, 1);

            dropIcon.SetActive(true);

            iTween.MoveTo(dropIcon, iTween.Hash("position", desPos, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.spring));
            iTween.ScaleTo(dropIcon, iTween.Hash("scale", Vector3.one, "islocal", true, "time", 0.25f, "easeType", iTween.EaseType.spring));
            _index++;

            // Waits as long as each tween lasts, so the icons appear in sequence; with no items
            // the loop is skipped and the callback fires at once.
            yield return new WaitForSeconds(0.25f);
        }

        if (_onComplete != null)
        {
            _onComplete();
        }
    }

    void Update()
    {

    }
}
