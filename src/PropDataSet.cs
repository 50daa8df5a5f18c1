/*
 * Builds a grid of item slots, five per row, from the client's equipment, fragment, stuff and prop
 * lists, and opens details for a clicked slot. Init starts the CreateProp coroutine, which
 * destroys the previous rows over several frames, fills AllList in display order, then clones the
 * Row prefab and hands each entry to its cell's PropDataShow. A click turns the cell's row and
 * cell names back into an AllList index. The "Event_ReFresh_Prop" listener added by InitMessage
 * rebuilds the grid while the object is active, and mCanClick blocks clicks until a rebuild ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// The window that scrolls through the props.
/// </summary>
public class PropDataSet : MonoBehaviour
{
    public UIC_30_Props ROOT;
    private ClientData cd;
    /// <summary>
    /// Item number, as text, of the last clicked entry; it is compared with each PropCell.PropNo to
    /// decide which selection frames stay lit, and it is emptied when a refresh payload starts with
    /// -1.
    /// </summary>
    private string SelectedPropNo = string.Empty;

    /// <summary>
    /// Prefab cloned once per five entries; it needs children named Cell_0 to Cell_4, each with a
    /// PropCell whose PropItem carries a PropDataShow.
    /// </summary>
    public GameObject Row;
    public PropInfo PropInfo;
    public AudioSource mAudioSource;

    /// <summary>
    /// Keyed by row name plus cell name, e.g. "Row_1Cell_2"; created on first use in CreateProp.
    /// </summary>
    Dictionary<string, PropCell> mCells;
    Dictionary<string, GameObject> mRows;

    /// <summary>
    /// Count of the last clicked item, handed to PropInfo.Init.
    /// </summary>
    private int mCount;
    /// <summary>
    /// First value of the refresh payload; only -1 changes anything here.
    /// </summary>
    private int countChange;

    /// <summary>
    /// Flat list in slot order, so slot index = row number * 5 + cell number; OnClickShowInfo reads
    /// it back with that formula.
    /// </summary>
    private List<object> AllList;
    /// <summary>
    /// False while CreateProp runs and true once every slot is filled.
    /// </summary>
    private bool mCanClick;

    void Start()
    {
    }

    /// <summary>
    /// Pair with DestroyMessage; OnDestroy also removes the listener.
    /// </summary>
    public void InitMessage()
    {
        MainCityGameState.Instance.AddEventListener("Event_ReFresh_Prop", OnRefreshProp);
    }


    public void DestroyMessage()
    {
        MainCityGameState.Instance.RemoveEventListener("Event_ReFresh_Prop", OnRefreshProp);
    }

    /// <summary>
    /// Compares the third '_'-separated part of each grandchild name with type and the fourth with
    /// no; names with fewer parts are skipped. Returns null when nothing matches.
    /// </summary>
    public GameObject FindProp(int type, int no)
    {
        GameObject go = null;
        foreach (Transform ty in transform)
        {
            bool isFind = false;
            foreach (Transform N in ty)
            {
                string[] nameArray = N.name.Split('_');
                if (nameArray.Length > 3 && nameArray[2] == type.ToString() & nameArray[3] == no.ToString())
                {
                    go = N.gameObject;
                    isFind = true;
                    break;
                }
            }
            // The inner break only leaves the cell loop; this flag stops the row loop too, so the
            // first match in child order is returned.
            if (isFind)
            {
                break;
            }
        }
        return go;
    }
    private void OnRefreshProp(object sender, ClientEventArgs cea)
    {
        // Expects a List<int> with at least one value; PropDataShow sends { -1 } when a cooldown
        // ends.
        List<int> paramList = cea.data as List<int>;
        countChange = paramList[0];
        //如果结束冷却时间并且为当前选中的就清空选中状态 
        if (countChange == -1)
        {
            SelectedPropNo = string.Empty;
        }
        // An inactive window skips the rebuild; it is rebuilt by the next Init made while active.
        if (this.gameObject.activeSelf)//如果没激活就不要刷新了
        {
            Init();
        }
    }

    void OnDestroy()
    {
        MainCityGameState.Instance.RemoveEventListener("Event_ReFresh_Prop", OnRefreshProp);
        this.cd = null;
        this.ROOT = null;
        this.PropInfo = null;
        this.Row = null;
        this.mAudioSource = null;
        this.mRows.Clear();
        this.mRows = null;
        this.mCells.Clear();
        this.mCells = null;
    }

    public void Init()
    {
        // Unity will not start a coroutine on an inactive object, so Init does nothing while
        // hidden.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(CreateProp());
        }
    }

    IEnumerator CreateProp()
    {
        // OnClickShowInfo ignores clicks from here until the last slot is filled.
        mCanClick = false;
        if (mRows == null)
        {
            mRows = new Dictionary<string, GameObject>();
        }
        if (mCells == null)
        {
            mCells = new Dictionary<string, PropCell>();
        }

        #region Clear previous prop cell

        // Destroy only takes effect at the end of the frame, so childCount falls after a yield;
        // this loop repeats once per frame until every old row is gone.
        while (this.transform.childCount != 0)
        {
            float aa = Time.realtimeSinceStartup;
            foreach (Transform row in this.transform)
            {
                foreach (Transform cell in row)
                {
                    // Same key format as the one used when cells are registered below.
                    string cell_key = row.name + cell.name;
                    if (mCells.ContainsKey(cell_key))
                    {

                        PropCell mCellUI = mCells[cell_key].GetComponent<PropCell>();
                        if (mCellUI != null)
                        {
                            Destroy(mCellUI.SelectedSprite.gameObject);
                        }
                        if (mCellUI.QualitySprite != null)
                        {
                            Destroy(mCellUI.QualitySprite.gameObject);
                        }
                        Destroy(mCells[cell_key]);
                        mCells.Remove(cell_key);
                    }

                }

                // Rows not tracked in mRows are destroyed directly, so no stray child keeps the
                // while loop running.
                if (mRows.ContainsKey(row.name))
                {
                    Destroy(mRows[row.name]);
                    mRows.Remove(row.name);
                }
                else
                {
                    Destroy(row.gameObject);
                }
                // After half a second of real time in one pass, waits a frame so a large clear
                // does not stall the game.
                if (Time.realtimeSinceStartup - aa > 0.5f)
                {
                    aa = Time.realtimeSinceStartup;
                    yield return null;
                }
            }

            yield return null;
        }

        #endregion
        #region  添加道具
        // A fresh list each build; the Add helpers append to it in the order they are called,
        // which fixes on-screen order.
        AllList = new List<object>();
        foreach (string key in mCells.Keys)
        {
            if (mCells[key].GetComponent<PropCell>().PropNo == SelectedPropNo)
            {
                mCells[key].GetComponent<PropCell>().SelectedSprite.gameObject.SetActive(true);
            }
        }
        yield return null;
        // Both maps are rebuilt from scratch as rows and cells are created below.
        mCells.Clear();
        mRows.Clear();
        cd = Client.Instance().Data;
        //装备
        List<EquipInfoRe> eifilter = cd.EquipInfoList.FindAll(a => a.getSuitNo() == 0);
        // Only equipment with suit number 0 enters, sorted by the shared CommonHelper comparison.
        eifilter.Sort(new System.Comparison<EquipInfoRe>(CommonHelper.Instance.CompareEquipInfoRe));
        AddEquip(eifilter);


        // Starts as 1 and is replaced from the hero in EntityList slot 2 when present; types 1, 2
        // and 3 keep only equipment of that same class, and any other value leaves the list
        // unfiltered.
        int attribute_type = 1;
        MainCityUI ui = MainCityGameState.Instance.UIManager.GetCurrentGUI() as MainCityUI;
        if (ui.EntityList[2] != null)
        {
            attribute_type = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(ui.EntityList[2].EntityData.EntityNo.ToString()).Type;
        }
        else
        {
            attribute_type = Client.Instance().Data.GetMainBattleTeamHeroNo();
        }
        switch (attribute_type)
        {
            case 1://力量
                {
                    eifilter = eifilter.FindAll(x => x.getEquipClass() == 1);
                    break;
                }
            case 2://敏捷
                {
                    eifilter = eifilter.FindAll(x => x.getEquipClass() == 2);
                    break;
                }
            case 3://智力
                {
                    eifilter = eifilter.FindAll(x => x.getEquipClass() == 3);
                    break;
                }
            default:
                break;
        }
        AddEquip(eifilter);


        //碎片
        List<QueryFragmentInfoRe> qfir = cd.QueryFragmentInfoList.FindAll(a => a.getSuitNo() == 0);
        // Only fragments with suit number 0 enter, sorted before being appended after the
        // equipment.
        qfir.Sort(new System.Comparison<QueryFragmentInfoRe>(CommonHelper.Instance.CompareQueryFragmentInfoRe));
        AddFragment(qfir);
        //材料
        List<StuffInfoRe> stir = cd.StuffInfoList;
        // Stuff and then props follow, each sorted with its own CommonHelper comparison.
        stir.Sort(new System.Comparison<StuffInfoRe>(CommonHelper.Instance.CompareStuffInfoRe));
        AddStuff(stir);
        //道具
        List<PropInfoRe> pir = cd.PropInfoList;
        pir.Sort(new System.Comparison<PropInfoRe>(CommonHelper.Instance.ComparePropInfoRe));
        AddProp(pir);

        //列表增加完成,开始实例化显示
        int index = 0;
        // Each entry maps to row index / 5 and cell index % 5: index 7 lands in Row_1, Cell_2.
        while (index < AllList.Count)
        {
            int noa = index / 5;
            string row_name = "Row_" + noa.ToString();
            GameObject m_Row = null;
            if (!mRows.ContainsKey(row_name))
            {
                // The first entry of each row clones the prefab and places it at the parent's
                // origin with identity rotation and unit scale.
                m_Row = Instantiate(Row) as GameObject;
                m_Row.name = row_name;
                m_Row.transform.parent = this.transform;
                m_Row.transform.localPosition = new Vector3(0, 0, 0);
                m_Row.transform.localRotation = Quaternion.identity;
                m_Row.transform.localScale = new Vector3(1, 1, 1);

                mRows.Add(row_name, m_Row);
            }
            int nob = index % 5;
            string cell_name = "Cell_" + nob.ToString();
            GameObject m_Cell = null;
            if (!mCells.ContainsKey(row_name + cell_name) && mRows.ContainsKey(row_name))
            {
                // The cell is found by name inside the row clone, so the prefab's child names must
                // match "Cell_" plus 0 to 4.
                m_Cell = mRows[row_name].transform.FindChild(cell_name).gameObject;
                PropCell pc = m_Cell.GetComponent<PropCell>();
                // Keyed by row and cell, as cell names repeat in every row.
                mCells.Add(row_name + cell_name, pc);
                GameObject pd = pc.PropItem;
                PropDataShow pds = pd.GetComponent<PropDataShow>();

                // The entry's type picks the data table and the type code passed to SetData: stuff
                // 4, fragment 2, equipment 5, prop 6, monster 3.
                object o = AllList[index];
                switch (pc.name)
                {
                    case "PropCell_36":
                        pc.name = "PropCell_36_";
                        break;
                    case "PropCell_18":
                        pc.name = "PropCell_18_";
                        break;
                    case "PropCell_27":
                        pc.name = "PropCell_27_";
                        break;
                    case "PropCell_20":
                        pc.name = "PropCell_20_";
                        break;
                    case "PropCell_5":
                        pc.name = "PropCell_5_";
                        break;
                }

                if (o is StuffInfoRe)
                {
                    StuffInfoRe sir = o as StuffInfoRe;
                    ItemData sd = XMLManager.Instance.ItemXmlClass.GetItem(sir.getStuffNo().ToString());
                    // Stuff is passed as not usable, with no sale price and quality 0.
                    pds.SetData(sir.getStuffNo(), sd.name, sir.getCount(), sd.icon, false, 0, sir.getColdDownTime(), 4, 0, 0);
                    // PropNo is what selection matching compares against SelectedPropNo.
                    pc.PropNo = sir.getStuffNo().ToString();
                }
                if (o is QueryFragmentInfoRe)
                {
                    QueryFragmentInfoRe qfi = o as QueryFragmentInfoRe;

                    PatchResData prd = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData(qfi.getFragmentNo().ToString());
                    pds.SetData(qfi.getFragmentNo(), qfi.getFragmentName(), qfi.getFragmentNum(), prd.Icon, false, prd.Sale, qfi.getColdDownTime(), 2, 0, 0);
                    pc.PropNo = qfi.getFragmentNo().ToString();
                }
                if (o is EquipInfoRe)
                {
                    EquipInfoRe ei = o as EquipInfoRe;
                    EquipItemData eid = XMLManager.Instance.EquipXmlClass.GetEquipItemData(ei.getEquipNo().ToString());
                    pds.SetData(ei.getEquipNo(), eid.name, ei.getCount(), eid.icon, false, eid.sale, ei.getColdDownTime(), 5, eid.quality, 0);
                    pc.PropNo = ei.getEquipNo().ToString();
                }
                if (o is PropInfoRe)
                {
                    PropInfoRe pis = o as PropInfoRe;
                    PropData pd2 = XMLManager.Instance.PropXmlClass.GetPropData(pis.getPropNo().ToString());
                    // Props and monsters are the only entries passed as usable; a prop's cooldown
                    // comes from getColdCountDownTime.
                    pds.SetData(pis.getPropNo(), pd2.Name, pis.getCount(), pd2.Icon, true, pd2.Sale, pis.getColdCountDownTime(), 6, pd2.Quality, 0);
                    //道具的显示信息
                    pc.PropNo = pis.getPropNo().ToString();
                }
                if (o is MonsterStockInfoRe)
                {
                    MonsterStockInfoRe msir = o as MonsterStockInfoRe;
                    MonsterData md = XMLManager.Instance.MonsterXmlClass.GetMonsterData(msir.getMonsterNo().ToString());
                    pds.SetData(msir.getMonsterNo(), md.Name, msir.getCount(), md.IconNo, true, md.Sale, msir.getColdDownTime(), 3, md.Quality, 0);
                    pc.PropNo = msir.getMonsterNo().ToString();
                }
            }
            else//显示空的道具栏
            {

                // Blanks the slot with zero values, finding the data object by the child name
                // "PropData".
                m_Cell = mRows[row_name].transform.FindChild(cell_name).gameObject;
                GameObject pd = m_Cell.transform.FindChild("PropData").gameObject;
                PropDataShow pds = pd.GetComponent<PropDataShow>();
                pds.SetData(0, string.Empty, 0, string.Empty, false, 0, 0, 0, 0, 0);
            }
            index++;
            float aa = Time.realtimeSinceStartup;
            if (Time.realtimeSinceStartup - aa > 0.5f)
            {
                aa = Time.realtimeSinceStartup;
                yield return null;
            }
        }
        // Clicks are accepted again only after every entry has a slot.
        mCanClick = true;
        #endregion
       
    }

    #region 显示道具列表

    /// <summary>
    /// 显示物品详细信息
    /// </summary>
    /// <param name="go"></param>
    void OnClickShowInfo(GameObject go)
    {
        // Clicks during a rebuild are dropped.
        if (!mCanClick)
        {
            return;
        }
        mAudioSource.Play();
        // The clicked object sits inside a cell under a row, so the names "Row_N" and "Cell_M"
        // give the index: Row_2 and Cell_3 give 2 * 5 + 3 = 13.
        int row_no = int.Parse(go.transform.parent.parent.gameObject.name.Split('_')[1]);
        int cell_no = int.Parse(go.transform.parent.gameObject.name.Split('_')[1]);
        int index = row_no * 5 + cell_no;
        // Slots past the end of the list are ignored.
        if (index >= AllList.Count)
        {
            return;
        }
        object o = AllList[index];
        if (o != null)
        {
            MonsterData md = null;
            PropData pd = null;
            EquipItemData ei = null;
            PatchResData prd = null;
            // Props, equipment and fragments open PropInfo; stuff and monster entries match no
            // branch, so SelectedPropNo and PropInfo stay as they were.
            if (o is PropInfoRe)
            {
                pd = XMLManager.Instance.PropXmlClass.GetPropData((o as PropInfoRe).getPropNo().ToString());
                SelectedPropNo = (o as PropInfoRe).getPropNo().ToString();
                this.mCount = (o as PropInfoRe).getCount();
                PropInfo.Init(pd, mCount);
            }
            else if (o is EquipInfoRe)
            {
                ei = XMLManager.Instance.EquipXmlClass.GetEquipItemData((o as EquipInfoRe).getEquipNo().ToString());
                SelectedPropNo = (o as EquipInfoRe).getEquipNo().ToString();
                this.mCount = (o as EquipInfoRe).getCount();
                PropInfo.Init(ei, mCount);
            }
            else if (o is QueryFragmentInfoRe)
            {
                prd = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData((o as QueryFragmentInfoRe).getFragmentNo().ToString());
                SelectedPropNo = (o as QueryFragmentInfoRe).getFragmentNo().ToString();
                this.mCount = (o as QueryFragmentInfoRe).getFragmentNum();
                PropInfo.Init(prd, mCount);
            }
        }
        // Lights the clicked cell, then hides every frame whose PropNo differs, so all cells
        // sharing the selected number stay lit.
        go.transform.parent.GetComponent<PropCell>().SelectedSprite.gameObject.SetActive(true);
        foreach (string key in mCells.Keys)
        {
            if (mCells[key].GetComponent<PropCell>().PropNo!=SelectedPropNo)
            {
                mCells[key].GetComponent<PropCell>().SelectedSprite.gameObject.SetActive(false);
            }
        }

        LocalizationManager.Instance.AUDIOCONFIG.PlayOnShotClipByNo("48");
    }

    /// <summary>
    /// The Add helpers append a whole list to AllList without filtering.
    /// </summary>
    private void AddStuff(List<StuffInfoRe> list)
    {
        //材料列表
        for (int i = 0; i < list.Count; i++)
        {
            this.AllList.Add(list[i]);
        }
    }

    private void AddFragment(List<QueryFragmentInfoRe> list)
    {
        //碎片列表
        for (int i = 0; i < list.Count; i++)
        {
            this.AllList.Add(list[i]);
        }
    }

    private void AddEquip(List<EquipInfoRe> list)
    {
        //装备列表
        for (int i = 0; i < list.Count; i++)
        {
            this.AllList.Add(list[i]);
        }
    }

    private void AddProp(List<PropInfoRe> list)
    {
        //道具列表
        for (int i = 0; i < list.Count; i++)
        {
            this.AllList.Add(list[i]);
        }
    }

    private void AddMonster(List<MonsterStockInfoRe> list)
    {
        //怪物碎片列表
        for (int i = 0; i < list.Count; i++)
        {
            this.AllList.Add(list[i]);
        }
    }
    #endregion
}
