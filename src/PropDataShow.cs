/*
 * Fills one slot's count label, icon and frame from the values passed to SetData; the type code
 * picks the icon (4 stuff, 6 prop, 5 equipment or equipment patch, 2 fragment) and a quality
 * number picks the frame sprite. When a cooldown is given it is reduced by the seconds since app
 * start and counted down once per second by TimeText. When it runs out, ClientRefreshProp lowers
 * this number's count in the client's prop list and "Event_ReFresh_Prop" is sent with -1, which
 * makes PropDataSet clear its selection and rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the prop data on the prop bar.
/// </summary>
public class PropDataShow : MonoBehaviour
{
    public UILabel PropCount;
    public UILabel PropTime;

    public GameObject CountBg;

    public UISprite PropIcon;
    public UISprite MonsterIcon;
    public UISprite StuffIcon;
    public UISprite EquipIcon;
    public UISprite EquipPatchIcon;
    public UISprite FragmentIcon;
    public UISprite Sprite;
    public UISprite SpriteKuang;

    public int Count;
    public bool CanUse;
    public int SaleMoney;
    /// <summary>
    /// Matched against prop numbers in ClientRefreshProp when a cooldown ends.
    /// </summary>
    public int ProNo;
    /// <summary>
    /// Seconds of cooldown left; counted down by TimeText.
    /// </summary>
    public int LeaveTime;
    public int Type = 4;

    public void SetData(int proNo, string strName, int count, string strIcon, bool use, int saleMoney, int time, int type, int quality, int isPatch)
    {
        this.ProNo = proNo;
        this.Count = count;
        this.CanUse = use;
        // The count background shows for every type; its width follows the number of digits.
        this.CountBg.SetActive(true);
        this.SaleMoney = saleMoney;
        this.LeaveTime = time;
        this.Type = type;
        if (this.PropCount != null)
        {
            this.PropCount.text = this.Count.ToString();
            // Width is 23 plus 10 for each extra digit, up to 63: a count of 57 gives 33, and
            // 12345 or more gives 63; zero or a negative count gives 23.
            if (Count / 10 == 0)
            {
                this.CountBg.transform.localScale = new Vector3(23f, 24f, 1);
            }
            else if (Count / 100 == 0)
            {
                this.CountBg.transform.localScale = new Vector3(33f, 24f, 1);
            }
            else if (Count / 1000 == 0)
            {
                this.CountBg.transform.localScale = new Vector3(43f, 24f, 1);
            }
            else if (Count / 10000 == 0)
            {
                this.CountBg.transform.localScale = new Vector3(53f, 24f, 1);
            }
            else
            {
                this.CountBg.transform.localScale = new Vector3(63f, 24f, 1);
            }
        }
        if (Type == 4)
        {
            this.FragmentIcon.gameObject.SetActive(false);
            this.StuffIcon.gameObject.SetActive(true);
            this.MonsterIcon.gameObject.SetActive(false);
            this.PropIcon.gameObject.SetActive(false);
            this.EquipIcon.gameObject.SetActive(false);
            this.EquipPatchIcon.gameObject.SetActive(false);
            this.StuffIcon.spriteName = strIcon;
            this.StuffIcon.MakePixelPerfect();
            ShowQuality(quality);
            this.SpriteKuang.MakePixelPerfect();
            this.Sprite.spriteName = "xuanzhongkuang";
            //调整大小
            Sprite.gameObject.transform.localScale = new Vector3(130, 130, 1);
        }
        else if (Type == 6)
        {
            this.FragmentIcon.gameObject.SetActive(false);
            this.StuffIcon.gameObject.SetActive(false);
            this.MonsterIcon.gameObject.SetActive(false);
            this.PropIcon.gameObject.SetActive(true);
            this.EquipIcon.gameObject.SetActive(false);
            this.EquipPatchIcon.gameObject.SetActive(false);
            this.PropIcon.spriteName = strIcon;
            this.PropIcon.MakePixelPerfect();
            ShowQuality(quality);
            this.SpriteKuang.MakePixelPerfect();
            this.Sprite.spriteName = "xuanzhongkuang";
            //调整大小
            Sprite.gameObject.transform.localScale = new Vector3(130, 130, 1);
        }
        else if (Type == 5)
        {
            this.FragmentIcon.gameObject.SetActive(false);
            this.StuffIcon.gameObject.SetActive(false);
            this.MonsterIcon.gameObject.SetActive(false);
            this.PropIcon.gameObject.SetActive(false);
            // PropDataSet always passes 0; a nonzero value shows the patch icon with
            // fragment-style frames.
            if (isPatch == 0)
            {
                this.EquipIcon.gameObject.SetActive(true);
                this.EquipPatchIcon.gameObject.SetActive(false);
                this.EquipIcon.spriteName = strIcon;
                this.EquipIcon.MakePixelPerfect();
                ShowQuality(quality);
                this.Sprite.spriteName = "xuanzhongkuang";
                //调整大小
                Sprite.gameObject.transform.localScale = new Vector3(130, 130, 1);
            }
            else
            {
                this.EquipIcon.gameObject.SetActive(false);
                this.EquipPatchIcon.gameObject.SetActive(true);
                this.EquipPatchIcon.spriteName = strIcon;
                this.EquipPatchIcon.MakePixelPerfect();
                // Quality 3 maps to frame 6 and 4 to frame 7; any other quality leaves the frame
                // sprite as it was.
                if (quality == 3)
                {
                    ShowQuality(6);
                }
                else if (quality == 4)
                {
                    ShowQuality(7);
                }
                this.Sprite.spriteName = "suipian-xuanzhong";
                //调整大小
                Sprite.gameObject.transform.localScale = new Vector3(125, 125, 1);
            }
            this.SpriteKuang.MakePixelPerfect();


        }
        else if (Type == 2)
        {
            // Fragments are never usable, whatever use says, and their frame is fixed rather than
            // chosen by quality.
            this.CanUse = false;
            this.FragmentIcon.gameObject.SetActive(true);
            this.StuffIcon.gameObject.SetActive(false);
            this.MonsterIcon.gameObject.SetActive(false);
            this.PropIcon.gameObject.SetActive(false);
            this.EquipIcon.gameObject.SetActive(false);
            this.EquipPatchIcon.gameObject.SetActive(false);
            this.FragmentIcon.spriteName = strIcon;
            this.SpriteKuang.spriteName = "suipian-lan";
            this.SpriteKuang.MakePixelPerfect();
            this.Sprite.spriteName = "suipian-xuanzhong";
            //调整大小
            Sprite.gameObject.transform.localScale = new Vector3(125, 125, 1);
        }
        // The given time is lowered by whole seconds elapsed since AppStartTime: time 120,
        // AppStartTime 10 and a clock at 40.7 leave 120 - (40 - 10) = 90.
        if (LeaveTime > 0)
        {
            // Stops any countdown from earlier data so a reused slot runs only one chain.
            StopAllCoroutines();
            int aa = Mathf.FloorToInt(Time.realtimeSinceStartup);
            this.LeaveTime -= (aa - MainCityGameState.Instance.AppStartTime);
            if (LeaveTime > 0)
            {
                StartCoroutine(TimeText());
            }
            else
            {
                // Time already spent takes the same path as a countdown that reaches zero in
                // TimeText.
                ClientRefreshProp();
                ClientEventArgs cea = new ClientEventArgs();
                cea.data = new List<int> { -1 };
                MainCityGameState.Instance.DispatchEvent("Event_ReFresh_Prop", cea);
            }
        }
        else
        {
            // No cooldown: clears the label and ends any countdown left from earlier data.
            StopAllCoroutines();
            PropTime.text = string.Empty;
        }
    }

    private void ShowQuality(int quality)
    {
        // Qualities 1 to 5 pick item frames and 6 to 7 fragment frames; other values leave the
        // sprite unchanged.
        switch (quality)
        {
            case 1:
                this.SpriteKuang.spriteName = "pinzhi-hui";
                break;
            case 2:
                this.SpriteKuang.spriteName = "pinzhi-lv";
                break;
            case 3:
                this.SpriteKuang.spriteName = "pinzhi-lan";
                break;
            case 4:
                this.SpriteKuang.spriteName = "pinzhi-zi";
                break;
            case 5:
                this.SpriteKuang.spriteName = "pinzhi-huang";
                break;
            case 6:
                this.SpriteKuang.spriteName = "suipian-lan";
                break;
            case 7:
                this.SpriteKuang.spriteName = "suipian-zi";
                break;
        }
    }

    private void ClientRefreshProp()
    {
        // Rebuilds the prop list with this slot's entry lowered by one: a count of 3 is kept as 2,
        // a count of 1 is dropped; every other entry is kept as it is.
        List<PropInfoRe> pirFilter = Client.Instance().Data.PropInfoList;
        List<PropInfoRe> filterPir = new List<PropInfoRe>();
        for (int i = 0; i < pirFilter.Count; i++)
        {
            if (pirFilter[i].getPropNo() == this.ProNo)
            {
                int a = pirFilter[i].getCount();
                --a;
                if (a > 0)
                {
                    pirFilter[i].setCount(a);
                    filterPir.Add(pirFilter[i]);
                }
            }
            else
            {
                filterPir.Add(pirFilter[i]);
            }

        }
        // The old list object is emptied before the new one replaces it, so anything still holding
        // it sees no entries.
        pirFilter.Clear();
        Client.Instance().Data.PropInfoList = filterPir;
        Client.Instance().Data.PropInfoList.Sort(new System.Comparison<PropInfoRe>(CompareQueryPropInfoRe));
    }
    int CompareQueryPropInfoRe(PropInfoRe p_1, PropInfoRe p_2)
    {
        // Orders props by ascending number: a negative result puts p_1 first.
        return p_1.getPropNo() - p_2.getPropNo();
    }


    /// <summary>
    /// Each pass shows the remaining time, lowers it by one second, waits a second and starts a
    /// fresh pass while time remains; once it runs out the item list is adjusted and refreshed.
    /// </summary>
    IEnumerator TimeText()
    {
        PropTime.text = CommonHelper.Instance.GetTimeString(this.LeaveTime);
        this.LeaveTime--;
        yield return new WaitForSeconds(1f);
        if (this.LeaveTime > 0)
        {
            // Each pass starts a new coroutine instead of looping; StopAllCoroutines in SetData
            // ends the chain.
            StartCoroutine(TimeText());
        }
        else
        {
            PropTime.text = string.Empty;
            ClientRefreshProp();
            ClientEventArgs cea = new ClientEventArgs();
            cea.data = new List<int> { -1 };
            MainCityGameState.Instance.DispatchEvent("Event_ReFresh_Prop", cea);
        }
    }

    void OnDestroy()
    {
        // Releases widget references when the slot is destroyed.
        this.PropCount = null;
        this.PropTime = null;
        this.PropIcon = null;
        this.EquipIcon = null;
        this.EquipPatchIcon = null;
        this.MonsterIcon = null;
        this.StuffIcon = null;
        this.FragmentIcon = null;
        this.Sprite = null;
        this.SpriteKuang = null;
        this.CountBg = null;
    }

}
