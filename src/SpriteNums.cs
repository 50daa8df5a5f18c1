using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A whole number drawn as a row of digit sprites (NUMHEAD + digit) cloned from Target under
/// ShowRoot, one Target width apart. The clones are kept and reused, so the number can roll every
/// tick.
/// </summary>
public class SpriteNums : MonoBehaviour
{
    public string NUMHEAD = "num1_";
    public Transform ShowRoot;
    public UISprite Target;

    private List<UISprite> mDigits = new List<UISprite>();

    /// <summary>
    /// centered: the row is centred on ShowRoot; otherwise the ones digit sits at 0 and the row
    /// grows to the left.
    /// </summary>
    public void SetNum(int value, bool centered)
    {
        string digits = value.ToString();
        float width = Target.transform.localScale.x;
        while (mDigits.Count < digits.Length)
        {
            GameObject go = Instantiate(Target.gameObject) as GameObject;
            go.transform.parent = ShowRoot;
            mDigits.Add(go.GetComponent<UISprite>());
        }
        float left = centered ? -width * 0.5f * (digits.Length - 1) : -width * (digits.Length - 1);
        for (int i = 0; i < mDigits.Count; i++)
        {
            mDigits[i].gameObject.SetActive(i < digits.Length);
            if (i < digits.Length)
            {
                mDigits[i].transform.localPosition = new Vector3(left + width * i, 0f, -3f);
                mDigits[i].spriteName = NUMHEAD + digits[i];
                mDigits[i].MakePixelPerfect();
            }
        }
    }
}
