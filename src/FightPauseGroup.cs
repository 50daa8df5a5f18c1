/*
 * Hides the pause group for any of its three buttons, which pass 1 for resume, 2 for restart and 3
 * for return. Only resume changes state, by restoring time scale 1; the others just log.
 */
using UnityEngine;

public class FightPauseGroup : MonoBehaviour 
{
    public FightResumeBtn ResumeBtn;
    public FightRestartBtn RestartBtn;
    public FightReturnBtn ReturnBtn;

    public void BtnClicked(int index)
    {
        if (index == 1)
        {
            //resume 
            Time.timeScale = 1.0f;
            Debug.Log("resume button clicked at "+Time.timeSinceLevelLoad);
        }
        else if (index == 2)
        {
            //restart
            Debug.Log("restart button clicked at "+Time.timeSinceLevelLoad);
        }
        else if (index == 3)
        {
            //return
            Debug.Log("return button clicked at "+Time.timeSinceLevelLoad);
        }

        this.gameObject.SetActive(false);
    }
}
