// Stand-in of NGUI's UIButton: marks a clickable button; its colour effects are not drawn, so it holds nothing.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
