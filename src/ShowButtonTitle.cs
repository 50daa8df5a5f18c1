/*
 * Holds a title object; Start and the OnPress handler leave it untouched.
 */
using UnityEngine;

public class ShowButtonTitle : MonoBehaviour
{
    public GameObject title;
    void Start()
    {
    }

    private void OnPress(bool press)
    {
        
    }
}
