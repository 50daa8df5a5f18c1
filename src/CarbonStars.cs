/*
 * Shows up to three star sprites for one level. SetStars picks gray or golden sprites and which
 * stars are visible from the earned and maximum counts. ShowAnimation starts a per-frame effect in
 * Update that shrinks the second star, then the third, from scale 1000 down to 46.
 */
using UnityEngine;

public class CarbonStars : MonoBehaviour
{
	public UISprite[] Stars;
	
	/// <summary>
	/// Index 0 is the unearned sprite and index 1 the earned one.
	/// </summary>
	public string[] SPNs = {"Star_Gray","Star_Golden" };
	
	private bool Animation= false;
	
	private int nStarsIndex = 1; 
	
	private float ScaleX;
	
	private float ScaleY;

	public void ShowAnimation(){
		Animation = true;
		ScaleX = 1000;
		ScaleY = 1000;
		nStarsIndex = 1;
		Stars[0].gameObject.SetActive(true);
		Stars[1].gameObject.SetActive(true);
		Stars[1].transform.localScale = new Vector3(ScaleX,ScaleY,1);
		Stars[2].gameObject.SetActive(false);
		Stars[2].transform.localScale = new Vector3(ScaleX,ScaleY,1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!Animation){
			return;	
		}
		// At 15 per frame, scale drops from 1000 to 40 after 64 frames, which ends one star's
		// shrink.
		ScaleX -= 15;
		ScaleY -= 15;
		if(ScaleX < 46f){
			ScaleX = 1000;
			ScaleY = 1000;
			// When the second star finishes, the scale resets and the third star appears and
			// starts shrinking.
			if(nStarsIndex ==1){
			Stars[1].transform.localScale = new Vector3(46,46,1);	
				nStarsIndex = 2;
			Stars[2].gameObject.SetActive(true);
			return;
			}
			Stars[2].transform.localScale = new Vector3(46,46,1);
			Animation = false;	
			return;
		}
		if (nStarsIndex == 1)
		{
			Stars[1].transform.localScale = new Vector3(ScaleX,ScaleY,1);
		}else{
			Stars[2].transform.localScale = new Vector3(ScaleX,ScaleY,1);
		}
	}
	
	public void SetStars(int CurStarsNum, int MaxStarsnum)
	{
		if (MaxStarsnum == 0){
			for(int i = 0; i < Stars.Length; i++)
			{
				Stars[i].gameObject.SetActive(false);
			} 
		}else if(MaxStarsnum == 1){
			for(int i = 0; i < Stars.Length; i++)
			{
				Stars[i].gameObject.SetActive(false);
			} 

			if(CurStarsNum <= 0)
			{
				Stars[1].spriteName = SPNs[0];
			}else{
				Stars[1].spriteName = SPNs[1];
			}

			Stars[1].gameObject.SetActive(true);
		}else{
			if(CurStarsNum <= 0)
			{
				for(int i = 0; i < Stars.Length; i++)
				{
					Stars[i].spriteName = SPNs[0];
				} 
			}

			// Stars below the earned count are golden: 2 earned gives golden, golden, gray.
			for(int i = 0; i < Stars.Length; i++)
			{
				Stars[i].spriteName = i < CurStarsNum ? SPNs[1] : SPNs[0];
				Stars[i].gameObject.SetActive(true);
			}
		}
	}
}
