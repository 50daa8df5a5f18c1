using UnityEngine;

/// <summary>
/// The hero figure of the hero info screen: the hero's full portrait (the HugeFullIcon prefab of
/// MainCityPreloadManager with its HeroHughFullIcon) made under mModelRoot, its star row, its
/// colour frame (HeroColorConfig frame sprite of the colour) and its serial number "No.005"
/// (Hero.Aka). Clear removes the portrait.
/// </summary>
public class HeroModelController : MonoBehaviour
{
	public Transform mModelRoot;
	public UISprite mStarSprite;
	public UISprite mFrameSprite;
	public UILabel mAkaLabel;

	private GameObject mModel;

	public void SetData(int star, int color, int aka, string heroNo)
	{
		Clear();
		Object prefab = null;
		string spriteName = string.Empty;
		MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(heroNo, 1, ref prefab, ref spriteName);
		if (prefab != null)
		{
			mModel = Instantiate(prefab) as GameObject;
			mModel.SetActive(true);
			TaijiTools.AddChildTo(mModelRoot, mModel.transform, new Vector3(0f, 0f, -5f), Vector3.zero, Vector3.one);
			mModel.GetComponent<HeroHughFullIcon>().SetData(heroNo, spriteName, false);
		}
		mStarSprite.spriteName = TaijiTools.HeroIconStarsSpriteNames[star - 1];
		mFrameSprite.spriteName = XMLManager.Instance.HeroColorConfigClass.GetSpriteName(color.ToString(), 3);
		mAkaLabel.text = "No." + aka.ToString("D3");
	}

	public void Clear()
	{
		if (mModel != null)
		{
			// Taken off at once: Destroy only acts at the end of the frame.
			mModel.transform.parent = null;
			Destroy(mModel);
			mModel = null;
		}
	}

	void OnDestroy()
	{
		mModelRoot = null;
		mStarSprite = null;
		mFrameSprite = null;
		mAkaLabel = null;
	}
}
