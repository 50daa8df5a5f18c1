using UnityEngine;

/// <summary>
/// Dragon trial preview of a drop floor further up: only the money it drops is known
/// (DragonFight table DropMoney). CloseBtn hides it.
/// </summary>
public class DragonDropUnknow : MonoBehaviour
{
    public UILabel MoneyLabel;
    public GameObject CloseBtn;

    public void Init(int dropMoney)
    {
        UIEventListener.Get(CloseBtn).onClick = OnClickClose;
        MoneyLabel.text = dropMoney.ToString();
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
