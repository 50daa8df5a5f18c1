/*
 * Props shop panel: entering it sets up and enters the common bar, opens the data set's message
 * handling and refreshes it; leaving closes that message handling again before the base exit.
 */
using UnityEngine;

/// <summary>
/// 道具商店UIC：道具商城下有三个子ViewController，每个ViewController下显示一类，每个ViewController下整体有一个ScrollView，允许垂直滚动。道具为一条横向显示的数据集。
/// </summary>
public class UIC_30_Props : UIC
{
    public UIC_0_Common UIC_Common;

    public PropDataSet PDS;

    /// <summary>
    /// 道具商店不同页面的显示顺序
    /// </summary>
    private int[] TabsSequence = new int[] { 8, 9, 15, 16 };

    void OnDestroy()
    {
        UIC_Common = null;
        PDS = null;
    }

    public override void Enter()
    {
        base.Enter();
    }
    public override void Exit()
    {
        base.Exit();
    }

    protected override void OnEnter()
    {
        base.OnEnter();
        UIC_Common.InitCommon(true, "4-30-6");
        UIC_Common.Enter();
        // PDS is optional; each use is guarded so the panel still opens without it.
        if (PDS != null)
        {
            PDS.InitMessage();
        }
        RefreshData();
    }

    protected override void OnExit()
    {
        if (PDS != null)
        {
            PDS.DestroyMessage();
        }
        base.OnExit();
    }

    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
    }

    public void RefreshData()
    {
        // Init runs only while the data set's object is active, so calling RefreshData while it is
        // hidden does nothing.
        if (PDS != null && PDS.gameObject.activeSelf)
        {
            PDS.Init();
        }
    }
}
