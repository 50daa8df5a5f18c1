using UnityEngine;

/// <summary>
/// Sits on the root of a soldier model and points at its parts: the animated body, the ring under
/// it and the running effect (null for soldiers that do not walk).
/// </summary>
public class ModelControl : MonoBehaviour
{
    public GameObject Model;
    public GameObject Ring;
    public GameObject Effect;
}
