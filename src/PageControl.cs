/*
 * Shows a row of page dots with a marker. InitWithPage rebuilds one dot per page under mPageRoot
 * and centres the row. UpdatePage moves the marker onto the dot for the current page.
 */
using UnityEngine;

public class PageControl : MonoBehaviour
{
	public GameObject mPageRoot;
	public UIGrid mGrid;
	public GameObject mMark;
	
	public int mMaxPage;
	public int mCurrentPage;
	
	bool mInited = false;
	
	private Vector3 mInitalPos;
	
	GameObject mPageItemPrefab = null;
	
	float mGridWidth;
	
	void OnDestroy()
	{
		mPageRoot = null;
		mGrid = null;
		mMark = null;
		mPageItemPrefab = null;
	}
	
	public void InitWithPage(int maxPage, int currentPage = 0)
	{
		mMaxPage = maxPage;
		mCurrentPage = currentPage;
		if(false == mInited)
		{
			// The first call stores the root's resting position, so later calls centre from it
			// rather than from an already shifted spot.
			mInitalPos = mPageRoot.transform.localPosition;
		}
		
		if(mGrid.transform.childCount != 0)
		{
			foreach(Transform tran in mGrid.transform)
			{
				Destroy(tran.gameObject);
			}
		}
		if( mPageItemPrefab == null)
		{
	       mPageItemPrefab = Resources.Load("Prefab/UIPrefab/PageItem") as GameObject;
				mGridWidth = mGrid.cellWidth;
		}
		
		if(maxPage > 1)
		{
			for(int i = 0; i < maxPage; ++i)
			{
				GameObject go = Instantiate(mPageItemPrefab) as GameObject;
				go.transform.parent = mPageRoot.transform;
				go.transform.localPosition = Vector3.zero;
				mGrid.repositionNow = true;
			}
		}
		float width = mMaxPage * (mGridWidth);
		Vector3 tempPos = mInitalPos;
		// Centres the row by shifting it left half its width: 5 pages with 30-unit cells move the
		// root 75 units left.
		tempPos.x -= width / 2;
		mPageRoot.transform.localPosition = tempPos;
		
		if(mMaxPage <= 1)
		{
			mMark.SetActive(false);
		}
		else
		{
			mMark.SetActive(true);
		}
		mInited = true;
	}
	
	public void UpdatePage(int currentPage)
	{
		if(mMaxPage > 1)
		{
			// Clamps the page to the last dot, then places the marker 3 units lower on world z
			// than that dot.
			int max = Mathf.Min(currentPage, mPageRoot.transform.childCount - 1);
			mMark.transform.position = mPageRoot.transform.GetChild(max).position + new Vector3(0, 0, -3);
		}
	}
}
