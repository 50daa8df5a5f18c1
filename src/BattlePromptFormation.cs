/*
 * Shows an opponent's name and hero lineup as a grid of hero cards, and hides itself when a close
 * or enter button is clicked. InitItems takes the opponent response and destroys the cards from
 * the previous call. For each hero it looks up the hero table and then the resource table, and
 * builds a card with level, name, portrait, frame colour, stars and troop icon. It re-lays out the
 * grid at the end. chanllerHeroList owns the cards so the next call can remove them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle prompt formation.
/// </summary>
public class BattlePromptFormation : NotifyOnClickRoot {

    public GameObject UIROOT;
    public UILabel mLabelRoleName;
    public GameObject heroPrefab;
    public UIGrid itemGrid;
    List<GameObject> chanllerHeroList = new List<GameObject>();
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
    /// <param name="resp">Resp.</param>
    public void InitItems(SpanGymRankRoleRe resp)
    {
		this.UIROOT.gameObject.SetActive (true);
        // Old cards are unparented before Destroy so they are no longer grid children when
        // Reposition runs this frame.
        for (int i = 0; i < this.chanllerHeroList.Count; i++)
        {
            this.chanllerHeroList[i].transform.parent = null;
            Destroy(this.chanllerHeroList[i]);
        }
        chanllerHeroList = new List<GameObject>();

        this.mLabelRoleName.text = resp.getRoleName();

        for (int i = 0; i < resp.getGymHeroInfoList().Count; i++)
        {
            Debug.Log(resp.getGymHeroInfoList().Count);
            HeroItemData heroItem = null;
            GymHeroInfoRe heroInfo = resp.getGymHeroInfoList()[i] as GymHeroInfoRe;
            // The hero table is keyed by the hero number as a string. The resource table is then
            // keyed by the found hero's own no.
            XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(heroInfo.getHeroNo().ToString(), out heroItem);

            // If either lookup fails, the method logs and returns at once. Cards built so far stay
            // without Reposition, and the remaining heroes are skipped.
            if (heroItem == null)
            {
                Debug.LogError("Lost HeroItemData about No:" + heroInfo.getHeroNo());
                return;
            }

            HeroResData resData = null;
            XMLManager.Instance.HeroResXmlClass.HeroResDict.TryGetValue(heroItem.no, out resData);
            if (resData == null)
            {
                Debug.LogError("Lost HeroResData about No:" + heroInfo.getHeroNo());
                return;
            }

            var instanceObj = Instantiate(heroPrefab) as GameObject;
            instanceObj.name = i.ToString();
            instanceObj.transform.parent = this.itemGrid.transform;
            instanceObj.transform.localPosition = Vector3.zero;
            instanceObj.transform.localScale = Vector3.one;
            instanceObj.SetActive(true);
            instanceObj.transform.FindChild("Lv").GetComponent<UILabel>().text = heroInfo.getHeroLevel().ToString();
            instanceObj.transform.FindChild("LabelName").GetComponent<UILabel>().text = resData.Name;
            instanceObj.transform.FindChild("hero").GetComponent<UISprite>().spriteName = resData.IPSN;
            // color and startLevel are 1-based indexes into the sprite-name arrays, so colour 1
            // picks element 0. A value of 0 or past the array end throws.
            instanceObj.transform.FindChild("bg").GetComponent<UISprite>().spriteName = TaijiTools.HeroFrameColorSpriteNames[heroItem.color - 1];
            instanceObj.transform.FindChild("star").GetComponent<UISprite>().spriteName = TaijiTools.HeroIconStarsSpriteNames[heroItem.startLevel - 1];
            // The soldier type is first converted by CommonHelper and then used as a 1-based index
            // in the same way.
            instanceObj.transform.FindChild("Troop/troop").GetComponent<UISprite>().spriteName = TaijiTools.TroopSimpleIconSpriteNames[CommonHelper.Instance.GetSoldierTypeByNo(heroItem.SoldierType) - 1];
            // Resizes the star sprite to the native size of the star sprite just chosen.
            instanceObj.transform.FindChild("star").GetComponent<UISprite>().MakePixelPerfect();
            this.chanllerHeroList.Add(instanceObj);
        }
        // Runs once after all cards are added, so the grid is laid out in one pass.
        this.itemGrid.Reposition();
    }


    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="sender">sender</param>
    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);

        // A sender whose name contains "CloseBtn" also clears the NPCHelp flag. "EnterBtn" only
        // hides the panel.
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
