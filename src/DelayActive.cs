/*
 * Activates its GameObject once SetDelay's delay, in seconds, has passed.
 */
using UnityEngine;

public class DelayActive : MonoBehaviour {

	public DelayActive () {
        
	}

    public void SetDelay(float sec)
    {
        Invoke("DoActive", sec);
    }

    private void DoActive()
    {
        gameObject.SetActive(true);
    }
}
