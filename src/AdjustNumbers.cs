/*
 * Renders a number as a centred row of digit sprites under ShowRoot, one clone of the Target
 * sprite per digit named NUMHEAD plus that digit, and scales this object up when only one or two
 * digits are shown.
 */
using UnityEngine;
using System.Collections.Generic;  

public class AdjustNumbers : MonoBehaviour {

    private string NUMHEAD = "num1_";
    public Transform ShowRoot; 
    public UISprite Target;
    public float UnitWidth;
    public float MostLeft;

    private List<int> showBuffer;

    void OnDestroy()
    {
        ShowRoot = null;
        Target = null;
    }

    public void SetNumbers(int num)
    {
        UnitWidth = Target.transform.localScale.x;

        if (showBuffer == null)
        {
            showBuffer = new List<int>();
        }
        else
        {
            showBuffer.Clear();
        }
        TaijiTools.ClearAllChildBut(ShowRoot,"XXOO", Destroy);
        // Fills showBuffer least significant digit first, so 305 gives [5, 0, 3]; an input of 0
        // leaves the loop at once after adding a single 0.
        int process = num;
        int exitcount = 0;
        while (true)
        {
            if (process <= 0)
            {
                if (exitcount == 0) 
                {
                    showBuffer.Add(process);
                }
                 break;
            }
            showBuffer.Add(process % 10);
            process /= 10;
            exitcount++;
        }
        for (int i = 0; i < showBuffer.Count; i++)
        {
            GameObject go = Instantiate(Target.gameObject) as GameObject;
            go.transform.parent = ShowRoot;
            // With 3 digits, i = 0 (the ones digit) sits at +UnitWidth, i = 1 at 0 and i = 2 at
            // -UnitWidth, so the reversed buffer reads left to right.
            go.transform.localPosition = new Vector3(UnitWidth * 0.5f * (showBuffer.Count-1-2*i), 0f, -3f);
            UISprite us = go.GetComponent<UISprite>();
            us.spriteName = NUMHEAD + showBuffer[i].ToString();
            us.MakePixelPerfect();
            go.SetActive(true);
            go = null;
            us = null;

        }

        if (showBuffer.Count == 1)
        {
            this.transform.localScale = Vector3.one * 2f;
        }
        else if (showBuffer.Count == 2)
        {
            this.transform.localScale = Vector3.one * 1.8f;
        }
        else
        {
            this.transform.localScale = Vector3.one;
        }

    }
}
