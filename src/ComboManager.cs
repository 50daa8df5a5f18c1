/*
 * Drives three combat HUD pieces through a static Instance that Awake sets and OnDestroy clears.
 * The first is a two-digit combo counter that pops in with a scale tween. The second is a
 * five-segment countdown whose segments are hidden one by one through repeated Invoke of ShowTime.
 * The third is an attack-multiplier readout that flies in along a path. ShowCombo restarts the
 * countdown on every call, and HideAll only deactivates the three root objects.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {
	
	public static ComboManager Instance=null;
	
	void Awake()
	{
		Instance=this;
	}
	
	public GameObject mCombo;
	public UISprite mCombo1;
	public UISprite mCombo2;
	
	public GameObject mAttack;
	public UISprite mAttack1;
	public UISprite mAttack2;
	
	public GameObject mTime;
	public UISprite mTime1;
	public UISprite mTime2;
	public UISprite mTime3;
	public UISprite mTime4;
	public UISprite mTime5;
	
	private float mRepeatTime;
	private int mIndex=1;
	public void ShowCombo(int combo,float time=5f)
	{
		
		// Combos above 99 are capped so they fit the two digit sprites.
		if(combo>99)
			combo=99;
		
		mTime.SetActive(true);
		// The countdown has five steps, so a time of 5 gives one second per step; the delay is
		// also multiplied by Time.timeScale.
		mRepeatTime=(time/5f);
		
		
		// Cancelling the pending step lets a new combo restart the countdown from a full bar.
		if(IsInvoking("ShowTime")){
			CancelInvoke("ShowTime");
		}
		
		mIndex=2;
		mTime1.gameObject.SetActive(true);
		mTime2.gameObject.SetActive(true);
		mTime3.gameObject.SetActive(true);
		mTime4.gameObject.SetActive(true);
		mTime5.gameObject.SetActive(true);		
		Invoke("ShowTime",mRepeatTime * Time.timeScale);
		
		
		mCombo.SetActive(true);
		if(combo<10){
			mCombo1.gameObject.SetActive(true);
			mCombo2.gameObject.SetActive(false);
			
			mCombo1.spriteName=combo.ToString();
		}else{

			// For 47 this gives the sprites "4" and "7".
			int combo1=Mathf.FloorToInt(combo/10);
			int combo2=combo%10;
		
			mCombo1.gameObject.SetActive(true);
			mCombo2.gameObject.SetActive(true);
			
			mCombo1.spriteName=combo1.ToString();
			mCombo2.spriteName=combo2.ToString();
		}
		
		// Starts at half size and grows to 1.2 over 0.2 s, then OnScaleComplete settles it at 1
		// over 0.1 s.
		mCombo.transform.localScale = new Vector3(0.5f,0.5f,1f);
		
		
		iTween.ScaleTo(mCombo,iTween.Hash("time",0.2f,"scale",new Vector3(1.2f,1.2f,1f),"oncompletetarget",this.gameObject,"oncomplete","OnScaleComplete","easeType",iTween.EaseType.linear));
		
	}
	
	void OnScaleComplete()
	{
		iTween.ScaleTo(mCombo,iTween.Hash("time",0.1f,"scale",new Vector3(1,1,1),"oncompletetarget",this.gameObject,"easeType",iTween.EaseType.linear));
	}
		
	void ShowTime()
	{
		
		// Each step hides one more segment from the left and schedules the next; at step 5 only
		// mTime5 stays shown and no further step is scheduled.
		switch(mIndex)
		{
			case 2:
			mTime1.gameObject.SetActive(false);	
			mTime2.gameObject.SetActive(true);
			mTime3.gameObject.SetActive(true);
			mTime4.gameObject.SetActive(true);
			mTime5.gameObject.SetActive(true);		
			mIndex=3;
			Invoke("ShowTime",mRepeatTime * Time.timeScale);
			break;
			case 3:
			mTime1.gameObject.SetActive(false);	
			mTime2.gameObject.SetActive(false);	
			mTime3.gameObject.SetActive(true);
			mTime4.gameObject.SetActive(true);
			mTime5.gameObject.SetActive(true);		
			mIndex=4;
			Invoke("ShowTime",mRepeatTime * Time.timeScale);
			break;
			case 4:
			mTime1.gameObject.SetActive(false);	
			mTime2.gameObject.SetActive(false);	
			mTime3.gameObject.SetActive(false);	
			mTime4.gameObject.SetActive(true);
			mTime5.gameObject.SetActive(true);		
			mIndex=5;
			Invoke("ShowTime",mRepeatTime * Time.timeScale);
			break;
			case 5:
			mTime1.gameObject.SetActive(false);	
			mTime2.gameObject.SetActive(false);	
			mTime3.gameObject.SetActive(false);	
			mTime4.gameObject.SetActive(false);	
			mTime5.gameObject.SetActive(true);		
			break;
		}
	}
	
	public void ShowAttack(float attack)
	{
		// A multiplier of exactly 1 leaves the readout unchanged.
		if(attack==1)
		{
			return;
		}
		// The fly-in plays only when the readout was hidden; if it is already shown, only the
		// digits change.
		if(mAttack.activeSelf==false)
		{
			mAttack.SetActive(true);
			mAttack.transform.localPosition = new Vector3(-50,-120,0);
			Vector3 [] paths = new Vector3[3]{new Vector3(50,-60,0) + mAttack.transform.parent.position,new Vector3(25,-20,0) + mAttack.transform.parent.position,mAttack.transform.parent.position};
			iTween.MoveTo(mAttack,iTween.Hash("time",0.3f,"position",mAttack.transform.parent.position,"path",paths,"oncompletetarget",this.gameObject,"easeType",iTween.EaseType.linear));
			
		}
		
		string temp=attack.ToString(System.Globalization.CultureInfo.InvariantCulture);
		
		// Appending ".0" guarantees a fractional part even for whole numbers, and only that part
		// is shown: 1.5 gives "5", then 50, showing atk_5 and atk_0; 1.25 gives 25, showing atk_2
		// and atk_5; 1.05 gives 5, which hides the tens sprite and shows atk_5; 2 gives 0, showing
		// atk_0 alone.
		string [] temp3=(temp+".0").Split('.');
		
		int  temp4=0;
		if(temp3[1].Length==1){
			temp4=int.Parse(temp3[1])*10;
		}else{
				int before=int.Parse(temp3[1].Substring(0,1));
			int after =int.Parse (temp3[1].Substring(1,1));
			if(before==0)
			{
				temp4=after;
				}else{
					temp4=int.Parse(temp3[1]);
					}
			}

		
		
		
		int temp4_1=temp4/10;
		
		int temp4_2=temp4%10;
		
		if(temp4_1>0)
		{
			mAttack1.gameObject.SetActive(true);
			mAttack1.spriteName="atk_"+temp4_1;
		}else{
			mAttack1.gameObject.SetActive(false);
		}
		mAttack2.spriteName="atk_"+temp4_2;
		
		
	}
	
	public void HideAttack()
	{
		mAttack.SetActive(false);
	}
	
	public void HideAll()
	{
		mCombo.SetActive(false);
		mAttack.SetActive(false);
		mTime.SetActive(false);
	}
	
	void OnDestroy()
	{
		Instance = null;
		mCombo = null;
		mAttack=null;
		mCombo1=null;
		mCombo2=null;
		mAttack1=null;
		mAttack2=null;
		mTime = null;
		mTime1 = null;
		mTime2=null;
		mTime3=null;
		mTime4=null;
		mTime5=null;
	}
}
