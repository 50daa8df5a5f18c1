/*
 * Dresses a boss sprite after waiting one frame. The object's name gives the sub-chapter number,
 * which together with mCarbon selects sub-chapter data. The first boss id in that data picks an
 * enemy entry, which supplies the sprite atlas and tint.
 */
using UnityEngine;
using System.Collections;

public class CarbonBoss : MonoBehaviour
{
    public int mCarbon = 1;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

        int subIndex = int.Parse(gameObject.name.Split('_')[1]);
        SubCarbonData scd = XMLManager.Instance.CarbonXmlClass.GetSubCarbonDataByIndexes(mCarbon, subIndex);
        // Only the first id of a comma-separated boss list is used, so "7,9" gives "7".
        string bossNo = scd.strBossNo.Split(',')[0];
        EnemyInfo ei = XMLManager.Instance.EnemyItemXmlClass.GetText(bossNo);
        if (ei == null)
        {
            Debug.LogError("EnemyItem中没有在Carbon的BossNo的id：" + bossNo);
        }
        else
        {
            string rgba = ei.RGBA;

            UIAtlas atlas = Resources.Load(ei.Module, typeof(UIAtlas)) as UIAtlas;
            gameObject.GetComponent<UISprite>().atlas = atlas;
            gameObject.GetComponent<UISpriteAnimation>().namePrefix = "nomal_";
            gameObject.GetComponent<UISprite>().MakePixelPerfect();
            // An empty RGBA leaves the sprite opaque white. Otherwise four comma-separated bytes
            // apply, so "255,0,0,128" gives half-transparent red, and any value over 255 makes
            // byte.Parse throw.
            if(rgba == string.Empty)
            {
                gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                string[] colorStr = rgba.Split(',');
                gameObject.GetComponent<UISprite>().color = new Color32(byte.Parse(colorStr[0]), byte.Parse(colorStr[1]), 
                            byte.Parse(colorStr[2]), byte.Parse(colorStr[3]));
            }
        }
    }
}
