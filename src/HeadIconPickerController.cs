/*
 * Popup for choosing the role's portrait from the owned heroes. Init resets the grid and starts
 * ShowChoosePanel, which maps cells by "row_col" keys, adds cloned rows when there are more than
 * 16 heroes, then fills one cell per hero. Cells report clicks through SelectedHeroIcon, and
 * RefreshSelect moves the mark. OK sends the chosen number, and ChangeRolePicCallBack closes the
 * popup when the server answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeadIconPickerController : MonoBehaviour
{
    public UIGrid mGrid;
    public GameObject mIconPrefab;
    /// <summary>
    /// Hero number currently marked; it starts as the role's present icon number.
    /// </summary>
    private int mSelectedHeroNo = 0;
    public Transform mDraggablePanel;
    public GameObject mBtnCancel;
    public GameObject mBtnOk;
    private List<GameObject> mRows = new List<GameObject>();
    private Dictionary<string, GameObject> mHeroNoList = new Dictionary<string, GameObject>();

    public void Init()
    {
        gameObject.SetActive(true);

        // The icon name is read as an integer, so int.Parse throws if it is not numeric.
        mSelectedHeroNo = int.Parse(RoleDataService.Instance.M_RoleData.m_IconName);
        // Assignment replaces any handler already set on the game state.
        MainCityGameState.Instance.mChangeRolePicDelegate = new ChangeRolePicDelegate(ChangeRolePicCallBack);
        UIEventListener.Get(mBtnOk).onClick = OnClickChangePic;
        UIEventListener.Get(mBtnCancel).onClick = OnClickCancel;
        // Rows cloned on an earlier opening are destroyed and the key map is emptied, because
        // ShowChoosePanel adds every key again and Dictionary.Add throws on a duplicate.
        if (mRows != null)
        {
            for (int i = 0; i < mRows.Count; i++)
            {
                Destroy(mRows[i]);
            }
            mRows.Clear();
        }

        if (mHeroNoList != null)
        {
            mHeroNoList.Clear();
        }

        StartCoroutine(ShowChoosePanel());
    }

    public void SelectedHeroIcon(int heroNo)
    {
        mSelectedHeroNo = heroNo;
        RefreshSelect();
    }

    private void OnClickChangePic(GameObject go)
    {
        // Choosing the portrait already in use sends nothing and leaves the popup open.
        if (mSelectedHeroNo == int.Parse(RoleDataService.Instance.M_RoleData.m_IconName))
        {
            return;
        }
        PromptManager.Instance.ShowConnectToServer();
        MainCityGameState.Instance.RequireChangeRolePic(mSelectedHeroNo);
    }

    private void OnClickCancel(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every mapped cell, shown or hidden, is compared with the selected number.
    /// </summary>
    private void RefreshSelect()
    {
        foreach (string key in mHeroNoList.Keys)
        {
            if (mHeroNoList[key].GetComponent<HeadIconItem>().mHeroNo == mSelectedHeroNo)
            {
                mHeroNoList[key].GetComponent<HeadIconItem>().ShowSelect(true);
            }
            else
            {
                mHeroNoList[key].GetComponent<HeadIconItem>().ShowSelect(false);
            }
        }
    }

    void OnDestroy()
    {
        if (mRows != null)
        {
            for (int i = 0; i < mRows.Count; i++)
            {
                Destroy(mRows[i]);
            }
            mRows.Clear();
        }

        if (mHeroNoList != null)
        {
            mHeroNoList.Clear();
        }

        mGrid = null;
        mIconPrefab = null;
        mHeroNoList.Clear();
        mDraggablePanel = null;
        mBtnCancel = null;
        mBtnOk = null;
    }

    IEnumerator ShowChoosePanel()
    {
        // With no hero list nothing is built and the grid stays empty.
        if (Client.Instance().Data.HeroInfoList != null)
        {
            int rowCnt = 0;
            if (Client.Instance().Data.HeroInfoList.Count > 16)
            {
                // Each row beyond the 16 fixed cells holds four heroes, rounded up. For example,
                // 23 heroes give 7 extra, and 7 / 4 = 1 with a remainder, so 2 rows; 20 heroes
                // give exactly 1.
                int extraHero = Client.Instance().Data.HeroInfoList.Count - 16;
                if (extraHero % 4 == 0)
                {
                    rowCnt = Mathf.FloorToInt(extraHero / 4);
                }
                else
                {
                    rowCnt = Mathf.FloorToInt(extraHero / 4) + 1;
                }
            }
            // The four fixed rows row_0 to row_3 under the draggable panel supply keys 0_0 to 3_3.
            for (int row = 0; row < 4; row++)
            {
                Transform panelRow = mDraggablePanel.FindChild("row_" + row);
                for (int col = 0; col < 4; col++)
                {
                    string name = "col_" + col;
                    Transform iconRow = panelRow.transform.FindChild(name) as Transform;
                    mHeroNoList.Add(string.Concat(row, "_", col), iconRow.gameObject);
                }
            }
            for (int row = 0; row < rowCnt; row++)
            {
                // Each extra row is cloned on its own frame.
                yield return null;

                GameObject iconGo = Instantiate(mIconPrefab) as GameObject;
                iconGo.transform.parent = mIconPrefab.transform.parent;
                iconGo.name = "row_" + (row + 4);
                // Extra rows sit 120 units apart below the fixed block: the first is named row_4
                // at y -480, the next row_5 at -600.
                iconGo.transform.localPosition = new Vector3(0, -360 - 120 * (row + 1), 0);
                iconGo.transform.localScale = Vector3.one;
                iconGo.SetActive(true);

                mRows.Add(iconGo);
                for (int col = 0; col < 4; col++)
                {
                    string name = "col_" + col;
                    Transform iconRow = iconGo.transform.FindChild(name) as Transform;
                    mHeroNoList.Add(string.Concat(row + 4, "_", col), iconRow.gameObject);
                }
            }

            // All cells are hidden first, so cells beyond the hero count stay blank.
            foreach (string key in mHeroNoList.Keys)
            {
                mHeroNoList[key].GetComponent<HeadIconItem>().HideHero();
            }

            for (int i = 0; i < Client.Instance().Data.HeroInfoList.Count; i++)
            {
                // Hero index i goes to row i / 4 and column i - row * 4, so hero 9 fills key 2_1.
                int row1 = Mathf.FloorToInt(i / 4);
                int col1 = i - row1 * 4;
                mHeroNoList[string.Concat(row1, "_", col1)].GetComponent<HeadIconItem>().Init(this, Client.Instance().Data.HeroInfoList[i].getHeroNo());
                if (Client.Instance().Data.HeroInfoList[i].getHeroNo() == mSelectedHeroNo)
                {
                    mHeroNoList[string.Concat(row1, "_", col1)].GetComponent<HeadIconItem>().ShowSelect(true);
                }
            }
        }

    }

    /// <summary>
    /// The popup closes whatever the response holds.
    /// </summary>
    public void ChangeRolePicCallBack(ChangePicResp resp)
    {
        PromptManager.Instance.HideConnectToServer();
        gameObject.SetActive(false);
    }
}
