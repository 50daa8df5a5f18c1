using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mask grid of the first-battle tutorial: one mask tile over each own board cell, so only the
/// cells whose mask is hidden can be seen and used. Tiles are the children named
/// "SoldierTile_row_col", keyed "row_col" as in SoldierGridManager.
/// </summary>
public class UGFightGridManager : MonoBehaviour
{
    /// <summary>
    /// 我方格子遮罩
    /// </summary>
    public Dictionary<string, GameObject> mSoldierTileDic;

    void Awake()
    {
        mSoldierTileDic = new Dictionary<string, GameObject>();
        UISprite[] uiSprites = transform.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < uiSprites.Length; i++)
        {
            if (uiSprites[i].gameObject.name.StartsWith("SoldierTile"))
            {
                string[] strs = uiSprites[i].gameObject.name.Split('_');
                mSoldierTileDic[strs[1] + "_" + strs[2]] = uiSprites[i].gameObject;
            }
        }
    }

    /// <summary>
    /// 显示所有格子遮罩
    /// </summary>
    public void ShowAllSoldierGrid()
    {
        foreach (GameObject tile in mSoldierTileDic.Values)
        {
            tile.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏 row_col 格子的遮罩; a cell with no tile changes nothing.
    /// </summary>
    public void HideSoldierMarskAt(int row, int col)
    {
        GameObject tile = null;
        if (mSoldierTileDic.TryGetValue(row.ToString() + "_" + col.ToString(), out tile))
        {
            tile.SetActive(false);
        }
    }

    void OnDestroy()
    {
        mSoldierTileDic.Clear();
        mSoldierTileDic = null;
    }
}
