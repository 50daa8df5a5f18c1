/*
 * Empty MonoBehaviour base whose virtual Destroy subclasses can override.
 */
using UnityEngine;

public class IBossEffect : MonoBehaviour {

    void Start()
    {
    }

    public virtual void Destroy()
    {
    }

    void Update()
    {
    }
}
