/*
 * Shows a count badge as one sprite: zero or less hides it, 1 to 9 picks that digit's sprite, and
 * 10 or more picks one shared sprite, each resized to its pixel size. DotPlus adds one and
 * ClearDots sets zero.
 */
using UnityEngine;

/// <summary>
/// 红点数量1-9
/// </summary>
public class NoticeDot : MonoBehaviour
{
    public UISprite SP;

    public int COUNT;
    /// <summary>
    /// Index 0 to 9 is the digit itself; index 10 serves every count of ten or more.
    /// </summary>
    private string[] SPN = { "num3_0", "num3_1", "num3_2", "num3_3", "num3_4", "num3_5", "num3_6", "num3_7", "num3_8", "num3_9", "num3_n" };

    private void OnDestroy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<UISprite>().atlas = null;
        }
        this.SP = null;
    }

    public void ClearDots()
    {
        SetDot(0);
    }

    public void DotPlus()
    {
        COUNT++;
        SetDot(COUNT);
    }

    public void SetDot(int index)
    {
        COUNT = index;

        if (COUNT <= 0)
        {
            gameObject.SetActive(false);
        }
        else if (COUNT < 10)
        {
            SP.spriteName = SPN[COUNT];
			SP.MakePixelPerfect();
            gameObject.SetActive(true);
        }
        else
        {
            SP.spriteName = SPN[10];
			SP.MakePixelPerfect();
            gameObject.SetActive(true);
        }

    }



}
