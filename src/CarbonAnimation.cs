/*
 * Blinks the CarbonAni object while enabled. SetAni restarts a coroutine that flips its visibility
 * every 0.5 seconds, so it shows for half a second and then hides for half a second.
 */
using UnityEngine;
using System.Collections;

public class CarbonAnimation : MonoBehaviour
{

    public GameObject CarbonAni;
    bool ShowAni = false;
	void Start ()
    {
	}
	
    public void SetAni(bool show)
    {
		ShowAni = show;
		
		if( ShowAni )
		{
			StopCoroutine("Ani");
			CarbonAni.SetActive(true);
			StartCoroutine("Ani");
		}
		else 
		{
			StopCoroutine("Ani");
			CarbonAni.SetActive(false);
		}
    }

    IEnumerator Ani()
    {
        yield return new WaitForSeconds(0.5f);
        if (ShowAni)
        {
            if (CarbonAni.activeSelf)
            {
                CarbonAni.SetActive(false);
            }
            else
            {
                CarbonAni.SetActive(true);
            }
        }
        // Restarts itself by name so that StopCoroutine("Ani") in SetAni can end the loop.
        StartCoroutine("Ani");
    }
}
