/*
 * Drives one item slot in the troop level-up screen. Init decides which icon to show by checking
 * which icon name is non-empty, and records the count, the experience value and the item number.
 * Each slot click takes one more unit if the UIC_37_TroopLevelUp singleton's state allows it; the
 * minus button gives one back. Both report soldierExp, no and the new use count to the
 * troopLevelUp field.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropItem : MonoBehaviour
{
    public const byte EQUIP = 5;
    public const byte MONSTER = 4;
    public const byte STUFF = 3;
    public const byte PROP = 6;

    public UISprite equipIcon;
    public UISprite equipPatchIcon;
    public UISprite propIcon;

    public UILabel num;

    public GameObject numBg;
    public GameObject numPatchBg;

    public UISprite kuang;

    public UIImageButton JianBtn;
    public UIC_37_TroopLevelUp troopLevelUp;

    
    public int soldierExp;
    public int numCount;
    public int use;
    /// <summary>
    /// The EQUIP or PROP code taken from which icon name Init received. It is passed on with each
    /// click.
    /// </summary>
    public int type;

    public int no;

    /// <summary>
    /// The three names are checked in order, and each non-empty one overrides the number position,
    /// backgrounds, frame and type set before it. For example, if both the equip and prop names are
    /// given, the prop layout and PROP win. If all three are empty, type keeps its earlier value.
    /// </summary>
    public void Init(string equipIconName, string equipPatchIconName, string propIconName, int count, int quality,
        int exp, int propNo)
    {
        UIEventListener.Get(JianBtn.gameObject).onClick = OnJianClick;
        no = propNo;
        if (equipIconName == string.Empty)
        {
            equipIcon.gameObject.SetActive(false);
        }
        else
        {
            equipIcon.gameObject.SetActive(true);
            equipIcon.spriteName = equipIconName;
            equipIcon.MakePixelPerfect();
            num.transform.localPosition = new Vector3(0, -30f, -55);
            numBg.SetActive(true);
            numPatchBg.SetActive(false);
            ShowQuality(quality);
            type = EQUIP;
        }
        if (equipPatchIconName == string.Empty)
        {
            equipPatchIcon.gameObject.SetActive(false);
        }
        else
        {
            equipPatchIcon.gameObject.SetActive(true);
            equipPatchIcon.spriteName = equipPatchIconName;
            equipPatchIcon.MakePixelPerfect();
            num.transform.localPosition = new Vector3(10f, -32, -55);
            numBg.SetActive(false);
            numPatchBg.SetActive(true);
            // Patch frames exist only for qualities 3 and 4; any other quality leaves kuang
            // unchanged.
            if (quality == 3)
            {
                ShowQuality(6);
            }
            else if (quality == 4)
            {
                ShowQuality(7);
            }
            type = EQUIP;
        }
        if (propIconName == string.Empty)
        {
            propIcon.gameObject.SetActive(false);
        }
        else
        {
            propIcon.gameObject.SetActive(true);
            propIcon.spriteName = propIconName;
            propIcon.MakePixelPerfect();
            num.transform.localPosition = new Vector3(0, -30f, -55);
            numBg.SetActive(true);
            numPatchBg.SetActive(false);
            ShowQuality(quality);
            type = PROP;
        }
        // Resets use to 0, so a new Init clears any units already picked. The label shows the
        // plain count until the first use.
        num.text = count.ToString();
        numCount = count;
        use = 0;
        JianBtn.gameObject.SetActive(false);
        soldierExp = exp;
    }

    private void ShowQuality(int quality)
    {
        switch (quality)
        {
            case 1:
                kuang.spriteName = "pinzhi-hui";
                break;
            case 2:
                kuang.spriteName = "pinzhi-lv";
                break;
            case 3:
                kuang.spriteName = "pinzhi-lan";
                break;
            case 4:
                kuang.spriteName = "pinzhi-zi";
                break;
            case 5:
                kuang.spriteName = "pinzhi-huang";
                break;
            case 6:
                kuang.spriteName = "suipian-lan";
                break;
            case 7:
                kuang.spriteName = "suipian-zi";
                break;
        }
    }

    /// <summary>
    /// A unit can be taken while use is below numCount and the troop's currentExp is below
    /// totalExp. At or above totalExp, it is allowed only if the next level's LevelExp is not -1
    /// and its Color is below the hero's color. Each refusal shows its own localized message
    /// through ShowPop.
    /// </summary>
    private void OnClick()
    {
        //坑1:判断是否超出英雄拥有的最大经验
        //坑2:最后一级不能吃经验条
        
        bool canUse = false;

        if (use < numCount)
        {
            UIC_37_TroopLevelUp troop = UIC_37_TroopLevelUp.Instance;
            if (troop.currentExp < troop.totalExp)
            {
                canUse = true;
            }
            else if (troop.currentExp >= troop.totalExp)
            {
                var troopNo = troop.troopNo;
                // Finds the current troop's config through troopNo[troop.index], then reads the
                // config of its next level.
                var nextLevelKey = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[troopNo[troop.index]].NextLevelNo;
                var nextLevelExp = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextLevelKey].LevelExp;
                if (nextLevelExp != -1)
                {
                    if (XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[nextLevelKey].Color <
                        troop.heroSeries.Data.color)
                    {
                        canUse = true;
                    }

                    else
                    {
                        string str = LocalizationManager.Instance.GetLocText("4-75-9");
                        StartCoroutine(ShowPop(str));
                    }
                }
                else
                {
                    string str = LocalizationManager.Instance.GetLocText("4-75-7");
                    StartCoroutine(ShowPop(str));
                }
            }
        }
        else
        {
            
            string str = LocalizationManager.Instance.GetLocText("4-75-6");
            StartCoroutine(ShowPop(str));
        }
        if (canUse)
        {
            use++;
            // The label shows remaining over total. For example, with numCount 5, the second use
            // shows 3/5.
            num.text = (numCount - use) + "/" + numCount;
            JianBtn.gameObject.SetActive(true);
            troopLevelUp.PropItemClick(soldierExp, type, no, use);
        }
    }

    /// <summary>
    /// Gives back one unit. The button is hidden whenever use reaches 0 and shown again after each
    /// use. At 0 the label returns to the plain count.
    /// </summary>
    private void OnJianClick(GameObject go)
    {
        use--;
        num.text = (numCount - use) + "/" + numCount;
        if (use == 0)
        {
            num.text = numCount.ToString();
            JianBtn.gameObject.SetActive(false);
        }
        troopLevelUp.JianClick(soldierExp,no,use);
    }

    /// <summary>
    /// Puts str into the level-up screen's pop label and shows the pop for two seconds.
    /// </summary>
    public System.Collections.IEnumerator ShowPop(string str)
    {
        UIC_37_TroopLevelUp.Instance.popLabel.text = str;
        UIC_37_TroopLevelUp.Instance.Pop.SetActive(true);
        yield return new WaitForSeconds(2);
        UIC_37_TroopLevelUp.Instance.Pop.SetActive(false);
    }

    void OnDestroy()
    {
        equipIcon = null;
        equipPatchIcon = null;
        propIcon = null;
        num = null;
        numBg = null;
        numPatchBg = null;
        kuang = null;
        JianBtn = null;
        troopLevelUp = null;
    }
}
