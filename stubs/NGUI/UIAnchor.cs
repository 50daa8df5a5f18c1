// Stand-in of NGUI's UIAnchor: holds the UI camera that anchoring would use; nothing is laid out to the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
