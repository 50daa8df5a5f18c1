/*
 * Fills one entry of a charge list from a QueryItemRe and its ChargeItemVo record. When its
 * background button is clicked, it raises ClickEvent with the entry's own GameObject. setInfo
 * picks the first-purchase or the regular description. shopIcon then chooses the icon and, for the
 * two VIP types, may replace the price text with a days-left message taken from the role data.
 */
using System;
using UnityEngine;
using Meteor2._2_Protocol;

public class ChargeItemCtl : MonoBehaviour {

    public UISprite icon;
    public GameObject tuijian;
    public UILabel LabName;
    public UILabel LabDec;
    public UILabel LabPrice;
     private QueryItemRe _re;
    public QueryItemRe re
    {
        get
        {
            return _re;
        }
    }

    public event ItemClickHandle ClickEvent;
	public GameObject bgBtn;

	public int ItemType;
	public string ItemIcon;
	string name_1="baoshi";
	string name_2="huangguan";
	string name_3="yinguan";
    private void OnDestroy()
    {
        icon = null;
        LabName = null;
        LabDec = null;
        LabPrice = null;

        bgBtn = null;
        tuijian = null;
    }

	void Start () {
	
        // += adds to any handler already on bgBtn rather than replacing it.
        UIEventListener.Get(bgBtn).onClick += onClickFun;
	}

    public void setInfo(QueryItemRe re)
    {
        _re = re;

        ChargeItemVo cVo = XMLManager.Instance.ChargeItemXMLClass.GetText(re.getNo());

        LabName.text = LocalizationManager.Instance.GetLocText(cVo.name);
        string desc = string.Empty;
        // tuijian is shown only on a first purchase whose first-time detail differs from the
        // regular detail; every other case hides it.
        if (re.getIsFirst() == 1)
        {
            desc = cVo.firstDetail;

            if (!cVo.detail.Equals(cVo.firstDetail))

            {
                tuijian.SetActive(true);
            }
            else
            {
                tuijian.SetActive(false);
            }
        }
        else
        {
            desc = cVo.detail;

            tuijian.SetActive(false);
        }

        LabDec.text = LocalizationManager.Instance.GetLocText(desc);
        LabPrice.text = LocalizationManager.Instance.GetMixLocText("4-1-22",re.getPrice());

		//vip类型
		ItemType=cVo.type;
		ItemIcon=cVo.icon;
		
		shopIcon(ItemType);


    }
	public delegate void ItemClickHandle(GameObject go);

    /// <summary>
    /// Passes this entry's GameObject rather than the clicked bgBtn, so listeners receive the item
    /// entry itself.
    /// </summary>
    void onClickFun(GameObject go)
    {
        if (ClickEvent!=null)
        {
            ClickEvent(this.gameObject);
        }
    }
	
	
	
	
	//商城上显示icon
	void shopIcon(int type)
	{
		// Type 1 uses the icon from the record. Types 3 and 2 use fixed sprites, and when the
		// matching left-days count is nonzero the price text is replaced: a count of 1 gives the
		// 4-1-14 text, otherwise the count minus one is shown (5 days left shows 4). Any other
		// type keeps the current sprite.
		RoleData roleDate=RoleDataService.Instance.M_RoleData;
		if(type==1)
		{
			icon.spriteName=ItemIcon;
		}
		else if(type==3)//银色贵族
		{
			icon.spriteName=name_3;
			if(roleDate.silverVipLeftDays!=0)
			{
				if(roleDate.silverVipLeftDays==1)//初始化时，当天剩余天数为1.充值时，提示已投符合条件，今天可领取
				{
			  		LabPrice.text=LocalizationManager.Instance.GetLocText("4-1-14");
						;

				}
				else//初始化及充值时，显示结算今天的开始天数
				{
					LabPrice.text=LocalizationManager.Instance.GetMixLocText("4-1-15",roleDate.silverVipLeftDays-1);
						;
				}
			}
		}
		else if(type==2)//黄金贵族
		{
			icon.spriteName=name_2;
			if(roleDate.goldVipLeftDays!=0)
			{
				if(roleDate.goldVipLeftDays==1)//初始化时，当天剩余天数为1.充值时，提示已投符合条件，今天可领取
				{
					LabPrice.text=LocalizationManager.Instance.GetLocText("4-1-14");
					
				}
				else//初始化及充值时，显示结算今天的开始天数
				{
					LabPrice.text=LocalizationManager.Instance.GetMixLocText("4-1-15",roleDate.goldVipLeftDays-1);
					
				}
			}
		}
		icon.MakePixelPerfect ();
	}
}
