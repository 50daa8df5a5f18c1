/*
 * Lays out the rewards listed by ROOT three to a row and fills the two cost buttons. Init destroys
 * the previous rows. InitBag then clones the row template, maps every cell by "row_col", hands
 * each reward to the TreasureDataShow inside its cell, and repositions the panel one frame later.
 * With isAnmation set, ShowAnimation plays the items one at a time, each item calling it again
 * when its tween ends. ROOT.Anmationing stays true until the last item has played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasureDataSet : MonoBehaviour
{	
	public UIC_33_GetTreasure ROOT;	

	private	Dictionary<string, GameObject>	mCells;
	private Dictionary<string, GameObject> mRows;
	public GameObject Row;
	public  bool isAnmation = false;

	private List<TreasureDataShow> mlistDataShow;
	private int	mAnimationIndex;

	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {}

	void OnDestroy()
	{		
		mRows.Clear();
		mRows=null;
		mCells.Clear();
		mCells = null;
		mlistDataShow = null;
		ROOT = null;
	}

	public void Init ()
	{

        ClearRows(ref mRows);
		InitBag();
		InitBtn();
	}

	public void InitBag()
	{
		mCells = new Dictionary<string, GameObject>();
		mRows = new Dictionary<string, GameObject>();
		mlistDataShow = new List<TreasureDataShow>();
		mAnimationIndex = 0;
		if( ROOT.listShowData.Count == 0 || ROOT.listShowData == null)
		{
			Debug.Log("List is null...");
		}
		int total = ROOT.listShowData.Count;
		int rows = 0;
		
		// The row count is total divided by three, rounded up; for example, 7 rewards give 3 rows.
		if(total%3 == 0)
		{
			rows  = total / 3;
		}
		else
		{
			rows = total / 3 + 1;
		}


		int	cur = 1;
		for(int i=0; i<rows; i++)
		{
            GameObject row = null;
			if(!mRows.ContainsKey("Row_"+i))
			{
				row = Instantiate(Row) as GameObject;
				row.name = "Row_"+i;
				row.transform.parent = Row.transform.parent;
				// Each clone sits under the template's parent, 180 units below the previous row.
				row.transform.localPosition = new Vector3(Row.transform.localPosition.x ,Row.transform.localPosition.y - 180 * i ,Row.transform.localPosition.z);
				row.transform.localScale = new Vector3(1f,1f,1f);
				mRows.Add("Row_"+ i,row);
			}
			else
			{
				row = mRows["Row_"+i];
			}				
			row.SetActive(true);

			for(int n=0; n<3; n++)
			{
				string name = "Col_" + n;
				Transform grid = row.transform.FindChild(name);
				mCells.Add(i+"_" + n , grid.gameObject );
				// cur activates only the first total cells. For example, with 7 rewards, cells 2_1
				// and 2_2 are left as the template set them.
				if(cur <= total)
				{
					grid.gameObject.SetActive(true);
					cur += 1;
				}
			}
		}

		//构建每个格子的数据
		for(int i = 0; i< total ; i++)
		{
			int row = 0;
			if(i % 3 == 0)
			{
				row  = Mathf.FloorToInt(( i / 3 ));
			}
			else
			{
				row = Mathf.FloorToInt(( i / 3 ));
			}
			// Reward i goes to row i / 3 and column i mod 3; for example, reward 7 goes to cell
			// "2_1".
			int col = i - row * 3;

			TreasureCell cell = mCells[row+"_"+col].GetComponent<TreasureCell>();	

			GameObject item = cell.TreasureItem;
			item.SetActive(true);				

			TreasureDataShow t = item.GetComponent<TreasureDataShow>();
			string name = ROOT.listShowData[i].strName;
			string strNumber = ROOT.listShowData[i].strNum;
			GameObject icon = ROOT.listShowData[i].obj;
			string strIcon = ROOT.listShowData[i].strIcon;
			byte nType = ROOT.listShowData[i].nType;
			
			t.gameObject.name = "Treasure_"+i.ToString();
			t.gameObject.SetActive(true);			
			t.SetData(name, strNumber, icon, nType, isAnmation);	
			
			mlistDataShow.Add(t);
		}
		// Starting a coroutine needs an active object, so a set that is inactive here is not
		// repositioned.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(reposition());
		}
		if( isAnmation )
		{
			ROOT.Anmationing = true;
			ShowAnimation();
		}

	}

	private IEnumerator reposition()
	{
		// Waits one frame so the reset runs after this frame's layout changes.
		yield return null;
		UIDraggablePanel uidrag =  gameObject.GetComponent<UIDraggablePanel>();
		UIGrid uigrid = gameObject.GetComponent<UIGrid>();
		if (uidrag) 
		{
			uidrag.ResetPosition();
		}
		if (uigrid) 
		{
			uigrid.Reposition();
		}
	}

    private void ClearRows(ref Dictionary<string, GameObject> Cells)
	{
        if (Cells == null)
		{
			return;
		}
        foreach (GameObject cell in Cells.Values)
		{
			DestroyObject(cell);
		}
        Cells.Clear();
	}

	private	void InitBtn()
	{
		int total = ROOT.listBtn.Count;
		if( total == 0 )
		{
			return;
		}		
		// Only the first two entries fill buttons. Null entries are skipped, and a type other than
		// 1, 2 or 3 leaves that button's icon unchanged.
		for( int i = 0; i< total; i++)
		{
			BtnData data = ROOT.listBtn[i];
			if( data == null)
			{
				continue;
			}

			int	time = data.nTime;
			int	num = data.nCost;
			byte type = data.nType;
			string strText = data.strText;
			if( i==0 )
			{
				switch(type)
				{
					case 1 :
						ROOT.FstBtnIcon.spriteName = "longlin";
						ROOT.FstBtnIcon.MakePixelPerfect();
						break;
					case 2:
						ROOT.FstBtnIcon.spriteName = "jinbi";
						ROOT.FstBtnIcon.MakePixelPerfect();
						break;
					case 3:
						ROOT.FstBtnIcon.spriteName = "baoshi";
						ROOT.FstBtnIcon.MakePixelPerfect();
						break;
				}
				ROOT.FstBtnCost.text = num.ToString();
				ROOT.FstBtnText.text = string.Format(LocalizationManager.Instance.GetLocText("4-58-34"), time.ToString());
			}
			else if( i == 1 )
			{
				switch(type)
				{
					case 1:
						ROOT.SecBtnIcon.spriteName = "longlin";
						ROOT.SecBtnIcon.MakePixelPerfect();
						break;
					case 2:
						ROOT.SecBtnIcon.spriteName = "jinbi";
						ROOT.SecBtnIcon.MakePixelPerfect();
						break;
					case 3:
						ROOT.SecBtnIcon.spriteName = "baoshi";
						ROOT.SecBtnIcon.MakePixelPerfect();
						break;
				}
				ROOT.SecBtnCost.text = num.ToString();
				ROOT.SecBtnText.text = string.Format(LocalizationManager.Instance.GetLocText("4-58-34"), time.ToString());
			}

		}

	}

	public	void	ShowAnimation()
	{
		// Past the last item the chain ends and the animating flag is cleared; this also happens
		// at once when there are no items.
		if( mAnimationIndex >= mlistDataShow.Count )
		{
			ROOT.Anmationing = false;
			return;		
		}
		mlistDataShow[mAnimationIndex].SetAnimation();
		mAnimationIndex++;	
	}

}
