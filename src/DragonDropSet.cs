using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dragon trial popup after a drop floor is claimed: one TreasureIcon per dropped item
/// (DropItemInfoRe), cloned from IconTemplate into Grid. CloseBtn hides it.
/// </summary>
public class DragonDropSet : MonoBehaviour
{
    public GameObject IconTemplate;
    public UIGrid Grid;
    public GameObject CloseBtn;

    public void Init(List<object> dropItems)
    {
        UIEventListener.Get(CloseBtn).onClick = OnClickClose;
        IconTemplate.SetActive(false);
        TaijiTools.ClearAllChildBut(Grid.transform, IconTemplate.name, Destroy);
        for (int i = 0; i < dropItems.Count; i++)
        {
            DropItemInfoRe item = (DropItemInfoRe)dropItems[i];
            GameObject icon = NGUITools.AddChild(Grid.gameObject, IconTemplate);
            icon.name = "Item_" + i;
            icon.GetComponent<TreasureIcon>().init(item.getItemType(), item.getNo().ToString(), item.getNum(), false, true, true, true);
            icon.SetActive(true);
        }
        Grid.repositionNow = true;
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
