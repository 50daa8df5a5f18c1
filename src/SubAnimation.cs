/*
 * Holds two public object references set in the inspector, with no behaviour.
 */
using UnityEngine;

public class SubAnimation : MonoBehaviour
{

    public GameObject SubANI;
    public GameObject SubShin;
}
