/*
 * Passes a click on this object to the assigned ChatSystem's return handler; nothing happens when
 * none is assigned.
 */
using UnityEngine;


public class ChatBackground : MonoBehaviour
{

    public ChatSystem CSHost;


    void OnDestroy()
    {
        CSHost = null;
    }
    void OnClick()
    {
        if (CSHost != null)
        {
            CSHost.ChatReturnClicked();
        }
    }
}
