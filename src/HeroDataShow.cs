/*
 * Displays a hero's large icon; the longer overload also sets the name label and the name
 * background colour. Both overloads rebuild the icon only when the hero number differs from the
 * one last shown.
 */
using UnityEngine;

public class HeroDataShow : MonoBehaviour {

    public UILabel NO;

    public UISprite NAMEBG;

    public GameObject HERO;

   
    public HeroHughFullIcon HHFI;

    /// <summary>
    /// Hero number of the icon currently built under HERO, compared on each SetData call to skip
    /// rebuilding.
    /// </summary>
    private string HeroNo = string.Empty;

    public void SetData(string heroNo, bool needShake)
    {
        if (HERO != null && heroNo != HeroNo)
        {
            HeroNo = heroNo;
            UnityEngine.Object iconPrefab = null;
            string iconPreBack = string.Empty;
            MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(HeroNo, 1, ref iconPrefab, ref iconPreBack);
            // Removes every child of HERO except one named "XXX" before adding the new icon.
            TaijiTools.ClearAllChildBut(HERO.transform, "XXX", UnityEngine.Object.Destroy);
            GameObject iconobj = GameObject.Instantiate(iconPrefab) as GameObject;
            // Placed 10 units forward at 0.65 scale, while the other overload uses 5 units and
            // full scale. A later call with the same hero number under either overload keeps the
            // placement from the earlier build.
            TaijiTools.AddChildTo(HERO.transform, iconobj.transform,
                new Vector3(0, 0, -10), Vector3.zero, Vector3.one * 0.65f);
            HHFI = iconobj.GetComponent<HeroHughFullIcon>();
            HHFI.SetData(HeroNo, iconPreBack, true);
            iconPrefab = null;
        }
    }

    public void SetData(string heroNo, string star, string starColor, string heroName, bool needShake)
    {
        if (HERO != null)
        {
            if (heroNo != HeroNo)
            {
                HeroNo = heroNo;
                UnityEngine.Object iconPrefab = null;
                string iconPreBack = string.Empty;
                MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(HeroNo, 1, ref iconPrefab, ref iconPreBack);
                TaijiTools.ClearAllChildBut(HERO.transform, "XXX", UnityEngine.Object.Destroy);
                GameObject iconobj = GameObject.Instantiate(iconPrefab) as GameObject;
                TaijiTools.AddChildTo(HERO.transform, iconobj.transform,
                    new Vector3(0, 0, -5), Vector3.zero, Vector3.one * 1f);
                HHFI = iconobj.GetComponent<HeroHughFullIcon>();
                HHFI.SetData(HeroNo, iconPreBack, true);
                iconPrefab = null;
            }
        }
        if(NAMEBG != null)
        {
            // The colour is passed to NAMEBG by ref and is applied even when the icon was not
            // rebuilt.
            XMLManager.Instance.HeroColorConfigClass.SetColorLable(starColor, ref NAMEBG);
        }
        if(NO != null)
        {
            NO.text = heroName;
        }
    }

}
