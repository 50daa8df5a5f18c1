/*
 * Shows a count badge as label text: zero or less hides it, 1 to 99 shows the number, and 100 or
 * more shows 99. DotPlus adds one and ClearDots sets zero.
 */
using UnityEngine;

/// <summary>
/// 红点数量
/// </summary>
public class NoticeDotLabel : MonoBehaviour
{

    public UILabel SP;

    public long COUNT;

    public void ClearDots()
    {
        SetDot(0);
    }

    public void DotPlus()
    {
        COUNT++;
        SetDot(COUNT);
    }

    public void SetDot(long index)
    {
        COUNT = index;

        if (COUNT <= 0)
        {
            gameObject.SetActive(false);
        }
        else if (COUNT < 100)
        {
            SP.text = COUNT.ToString();
            gameObject.SetActive(true);
        }
        else
        {
            SP.text = "99";
            gameObject.SetActive(true);
        }

    }



}
