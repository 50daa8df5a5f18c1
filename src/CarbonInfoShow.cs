/*
 * Hosts several popups under one object. Each Show method stores the caller, hides everything
 * through Exit and reactivates itself, then opens one child: the SCI view in mode 1 or 2, or a
 * panel reached through NS.
 */
using UnityEngine;

public class CarbonInfoShow : MonoBehaviour
{
    public NewShowCarbonInfo SCI;

    public NoticeShow NS;

    public SubCarbonUI SCU;

    void OnDestroy()
    {
        SCI = null;
        NS = null;
    }

    public void ShowCarbonInfo(SubCarbonUI scu)
    {
        this.SCU = scu;
        Exit();
        this.gameObject.SetActive(true);

        SCI.CallingShow(this, 1);
    }

    public void ShowDragonInfo()
    {
        Exit();
        this.gameObject.SetActive(true);
        SCI.CallingShow(this, 2);
    }

    public void ShowBuySpirit(SubCarbonUI scu)
    {
        this.SCU = scu;
        Exit();
        this.gameObject.SetActive(true);
        // Passes code 1, so BuySpilit uses its second key row.
        NS.SBS.TryActive(1);
    }

    public void ShowMonsterIsFull(SubCarbonUI scu)
    {
        SCU = scu;
        Exit();
        gameObject.SetActive(true);
        NS.SMIF.Show();
    }


    public void Exit()
    {
        this.gameObject.SetActive(false);
        SCI.gameObject.SetActive(false);
        NS.gameObject.SetActive(false);
    }
}
