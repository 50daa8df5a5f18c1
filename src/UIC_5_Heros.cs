/*
 * Builds the hero list page. InitHeroSeriesList pairs each server hero state with its XML config
 * in a HeroSeries, and InitHeroData then hangs one wood shelf per two heroes under the single
 * bookShelf0 page and hands display to BookShelfController. Init builds only once until OnExit
 * calls ResetOld, which clears mHasInited and destroys the shelves so the next Enter rebuilds.
 * ClickHero sends status-3 heroes to the get-hero screen or to the acquisition panel, and every
 * other hero to hero info. While uic_35 is set, the next Exit skips base.Exit once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIC_5_Heros : UIC
{
	public bool mHasInited = false;
	public bool uic_35 = false;//英雄可以合成时，true

	public int heroNumPerPage = 6;//一页显示英雄的个数
	public string bookShelfName = "bookShelf";
	public string shelfName = "Row_";

	public Dictionary<string, string[]> mEquipState;//判断武器状态
	public List<HeroSeries> mHeroSeriesList = new List<HeroSeries>();//英雄的list集合
	public bool first = true;
	public GameObject mGuideHero;//开始英雄引导箭头
	public GameObject mCanUpgrade;
	public List<GameObject> mWoodShelfList = new List<GameObject>();//英雄列表
	public List<BookShelfController> mShelfList = new List<BookShelfController>();

	private ClientData cd;
	private int mHeroCount;
	private int mMaxPage = 0;
	private int mPreviousPage;

	public UIGrid mHeroGrid;//英雄列表通用格子
	public GameObject mBookShelfPrefab;//一个书架的最顶层节点
	public GameObject mBookShelfItemPrefab;//一个书架的英雄列表节点
	public GameObject mBookShelfWoodPrefab;//一排的画，一个白色的木头架子
	public GameObject[] mHeroHugeFullIconPrefabs;//英雄头像集合
	public UICenterOnChild mCenterOnChild;
	public PageControl mPageControl;
	public UICOC mCoc;
	public UIC_0_Common mUICCommon;
	public UIC_6_HeroInfo mUICHero;
	public UIC_35_GetHero mUICGetHero;//可进阶

	//获得英雄的方式
	public GameObject getHeroPatchWay;

	public GameObject FindHeroGO(string heroSeriesNo)
	{
		// Matches by name substring among bookShelf0/HeroList's children and returns the first
		// hit; when nothing matches, the caller gets a fresh empty GameObject instead of null.
		GameObject outGO = new GameObject();
		Transform tf = mCenterOnChild.transform.FindChild("bookShelf0").FindChild("HeroList");
		for (int i = 0; i < tf.childCount; i++)
		{
			GameObject g = tf.GetChild(i).gameObject;
			if (g.name.Contains(heroSeriesNo))
			{
				outGO = g;
				break;
			}
		}
		return outGO;
	}

	void OnDestroy()
	{
		mHeroGrid = null;
		mBookShelfPrefab = null;
		mBookShelfItemPrefab = null;
		mBookShelfWoodPrefab = null;
		mCenterOnChild = null;
		mPageControl = null;
		mCoc = null;
		mUICCommon = null;
		mUICHero = null;
		mEquipState = null;
		mUICHero = null;
		mUICGetHero = null;
		getHeroPatchWay = null;
		mWoodShelfList = null;
	}

	private int[] TabsSequence = new[] { (int)UIC_0_Common.Tabs.Heros, (int)UIC_0_Common.Tabs.MarchGroup, (int)UIC_0_Common.Tabs.TroopGroup, (int)UIC_0_Common.Tabs.Equip };

	public override void Enter()
	{
		mUICCommon.InitCommon(true, "4-30-4");//英雄页
		mUICCommon.Enter();
		base.Enter();
		Init();
	}

	public void CheckUserGuide()
	{
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInHeros();
		}
	}

	public void Init()
	{
		// Guard against building the shelves twice; ResetOld clears it.
		if (!mHasInited)
		{
			InitHeroSeriesList();
			mCenterOnChild.onFinished += OnDragFinished;
			InitHeroData();
			mHasInited = true;
		}
	}

	private void InitHeroSeriesList()
	{
		if (cd == null)
		{
			cd = Client.Instance().Data;
		}
		mHeroSeriesList.Clear();
		var count = cd.HeroStateList.Count;
		for (int i = 0; i < count; i++)
		{
			HeroSeries heroSeries = new HeroSeries();
			heroSeries.ServerData = cd.HeroStateList[i];
			// The Dictionary indexer throws KeyNotFoundException if a server hero number has no
			// XML entry.
			heroSeries.Data = XMLManager.Instance.HeroXmlVOClass.HeroDict[heroSeries.ServerData.getHeroNo().ToString()];
			mHeroSeriesList.Add(heroSeries);
		}
	}

	/// <summary>
	/// 协助查找服务器记录的HeroStatusMsg
	/// </summary>
	/// <param name="no"></param>
	public QueryHeroInfoRe FindHeroNoInHeroList(int no)
	{
		// Matches on series number, not hero number, and returns null when none matches; cd is set
		// only by InitHeroSeriesList, so this needs Init to have run first.
		QueryHeroInfoRe res = null;
		var count = cd.HeroStateList.Count;
		for (int i = 0; i < count; i++)
		{
			if (no == cd.HeroStateList[i].getSeriesNo())
			{
				res = cd.HeroStateList[i];
				break;
			}
		}
		return res;
	}

	public void OnDragFinished()
	{
		GameObject centered = mCenterOnChild.centeredObject;
		if (centered == null) return;
		// The page number is the name after the "bookShelf" prefix, so "bookShelf0" gives page 0.
		int i = int.Parse(centered.name.Substring(bookShelfName.Length));

		mPreviousPage = i;

		if (mPageControl)
		{
			mPageControl.UpdatePage(i);
		}
	}

	public void ResetOld()
	{

		mHasInited = false;
		for (int i = 0; i < mWoodShelfList.Count; i++)
		{
			Destroy(mWoodShelfList[i]);
			mWoodShelfList[i] = null;
		}

	}

	private void InitHeroData()
	{
		// 反正到后面这个值是需要的，就先计算出来
		mHeroCount = mHeroSeriesList.Count;
		// All heroes are on one page, so the page control always has one page.
		mMaxPage = 1;

		mPageControl.InitWithPage(mMaxPage, 0);

		if (mCenterOnChild.centeredObject != null)
		{
			Debug.LogWarning(mCenterOnChild.centeredObject.name);
			OnDragFinished();
		}
		else
		{
			// A remembered page beyond the last one is reset to 0 and the view is recentered on
			// it.
			if (mPreviousPage >= mMaxPage)
			{
				Debug.Log("reset..");
				mPreviousPage = 0;

				mCoc.Recenter(0);
			}
			mPageControl.UpdatePage(mPreviousPage);
		}

		int num = 0;
		// Uses the prefab object itself as the single page, renamed "bookShelf0".
		GameObject bs = mBookShelfPrefab;
		bs.name = bookShelfName + num;
		//  创建木头架子
		int woodShelfCount = (mHeroCount + 1) / 2;
		for (int i = 0; i < woodShelfCount; i++)
		{
			GameObject shelf = (GameObject)Instantiate(mBookShelfWoodPrefab);
			shelf.transform.parent = bs.transform;
			shelf.transform.localPosition = new UnityEngine.Vector3(0, 240 - (i * 250), 0);
			shelf.transform.localScale = UnityEngine.Vector3.one;

			shelf.name = shelfName + i;
			shelf.SetActive(true);

			mWoodShelfList.Add(shelf);
		}

		bs.SetActive(true);
		// 开始初始化
		BookShelfController bsc = bs.GetComponent<BookShelfController>();
		bsc.Init(this, num);
		bsc.ShowBookOfThisShelf();
		bsc.mGrid.Reposition();
	}

	protected override void OnExit()
	{
		first = true;
		ResetOld();
		base.OnExit();
	}

	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		if (sender.name.Contains("TroopsBtn"))
		{
			(Parent as UIC_Root).SwitchUICTo(UIC_0_Common.Tabs.TroopGroup);

		}
	}

	public void ClickHero(string heroIdString, HeroSeries hs, bool can, string patchNum, string mFragmentNo)
	{
		// Status 3 heroes are handled separately: they can be combined when can is true, otherwise
		// the acquisition panel opens.
		if (hs.ServerData.getStatus() != 3)
		{
			mUICHero.SetHeroNo(heroIdString);
			Parent.SwitchUICTo(mUICHero);
		}
		else
		{
			if (can)
			{
				// Set so the Exit triggered by switching to the get-hero screen skips base.Exit
				// once.
				uic_35 = true;
				mUICGetHero.heroSeries = hs;
				Parent.SwitchUICTo(mUICGetHero);
			}
			else
			{
				//获得英雄的方式
				HeroPatchWay heroWay = getHeroPatchWay.GetComponent<HeroPatchWay>();
				heroWay.Init(hs, patchNum, mFragmentNo);
				heroWay = null;
			}
		}
	}

	public override void Exit()
	{
		if (!uic_35)
		{
			base.Exit();
		}
		else
		{
			uic_35 = false;
		}
	}

	public void GetHeroHugeFullIcon(string no, ref UnityEngine.Object result, ref string spriteName)
	{
		HeroResData ret = null;
		XMLManager.getInstance().HeroResXmlClass.HeroResDict.TryGetValue(no, out ret);
		if (ret != null)
		{
			// The prefab is chosen by name, and a later match overwrites an earlier one. If the
			// entry exists but no prefab matches, result stays as the caller passed it.
			for (int i = 0; i < mHeroHugeFullIconPrefabs.Length; i++)
			{
				if (mHeroHugeFullIconPrefabs[i].name == ret.HFIP)
				{
					result = mHeroHugeFullIconPrefabs[i];
				}
			}
			spriteName = ret.HFIPSN;
		}
		else
		{
			result = null;
			spriteName = "";
		}
	}
}

/// <summary>
/// hasOwned follows ServerData: it is true only while a non-null server record has been assigned.
/// </summary>
public class HeroSeries
{
	public HeroItemData Data;
	private QueryHeroInfoRe _serverData;
	private bool _hasOwned = false;
	public QueryHeroInfoRe ServerData
	{
		get { return _serverData; }
		set
		{
			_serverData = value;
			if (_serverData == null)
			{
				_hasOwned = false;
			}
			else
			{
				_hasOwned = true;
			}
		}
	}
	public bool hasOwned
	{
		get { return _hasOwned; }
	}
}
