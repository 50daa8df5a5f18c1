// Stand-in of NGUI's UIButtonMessage, which prefabs hold to call a method by name: a click sends
// functionName to target (this object when none), with this object as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
