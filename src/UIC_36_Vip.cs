/*
 * Shows the gold VIP remaining-days panel: while goldVipLeftDays is positive it hides the Ok
 * button and shows the day count, otherwise it shows Ok, which switches the parent to the charge
 * panel. Awake wires both buttons and runs Init once, and Update repeats the same check whenever
 * the shown number no longer matches the role data. Close returns to the main city panel when the
 * current level is MainCity, else to the previous panel.
 */
using UnityEngine;

public class UIC_36_Vip : UIC
{
    public UIC_20_Charge UIC_Charge;
    public MainUIController UIC_MainCity;

    public UIImageButton mBtnClose;
    public UIImageButton mBtnOk;
    public GameObject mLeftTime;
    public UILabel mLabelLeftTime;

    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(mBtnClose.gameObject).onClick = this.OnClickClose;
        UIEventListener.Get(mBtnOk.gameObject).onClick = this.OnClickOk;
        
        Init();
    }

    private void Init()
    {
        if (RoleDataService.Instance.M_RoleData.goldVipLeftDays > 0)
        {
            mBtnOk.gameObject.SetActive(false);
            mLeftTime.SetActive(true);
            // The label shows one less than the stored count, so 5 remaining days display as 4.
            mLabelLeftTime.text = (RoleDataService.Instance.M_RoleData.goldVipLeftDays - 1).ToString();
        }
        else
        {
            mBtnOk.gameObject.SetActive(true);
            mLeftTime.SetActive(false);
        }
    }

    void Update()
    {
        // With 0 days the expected text is "-1", so the first frame writes it and shows the Ok
        // button; after that this branch runs only when the count changes.
        if (mLabelLeftTime.text != (RoleDataService.Instance.M_RoleData.goldVipLeftDays - 1).ToString())
        {
            mLabelLeftTime.text = (RoleDataService.Instance.M_RoleData.goldVipLeftDays - 1).ToString();
            if (RoleDataService.Instance.M_RoleData.goldVipLeftDays > 0)
            {
                mBtnOk.gameObject.SetActive(false);
                mLeftTime.SetActive(true);
                mLabelLeftTime.text = (RoleDataService.Instance.M_RoleData.goldVipLeftDays - 1).ToString();
            }
            else
            {
                mBtnOk.gameObject.SetActive(true);
                mLeftTime.SetActive(false);
            }
        }
    }

    public override void Enter()
    {
        base.Enter();
    }

    //进入
    protected override void OnEnter()
    {
        base.Enter();
    }

    public override void NotifyOnClick(GameObject sender)
    {
    }

    private void OnClickClose(GameObject go)
    {
        if (SwitchLevel.Instance.CurrentLevel.Equals("MainCity"))
        {
            this.Parent.SwitchUICTo(UIC_MainCity);
        }
        else
        {
            this.Parent.SwitchUICTo(this.LastUIC);
        }     
    }

    private void OnClickOk(GameObject go)
    {
        this.Parent.SwitchUICTo(UIC_Charge);
    }

    private void OnDestroy()
    {
        UIC_Charge = null;
        UIC_MainCity = null;

        mBtnClose = null;
        mBtnOk = null;
        mLeftTime = null;
        mLabelLeftTime = null;
    }
}
