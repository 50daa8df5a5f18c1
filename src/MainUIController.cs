using UnityEngine;

/// <summary>
/// The main-city home panel. Other panels of the main city switch back to it, and it shows the
/// activity-8 notice on its activity entrance while that operating activity runs.
/// </summary>
public class MainUIController : UIC
{
    public GameObject mActivity8;

    public void OnActivity8Update(bool v)
    {
        mActivity8.SetActive(v);
    }
}
