using UnityEngine;

/// <summary>
/// An object that a SimplePool hands out and takes back. BecomeActive shows it; BecomeDisactive
/// returns it to its pool for the next Spawn.
/// </summary>
public class PoolElement : MonoBehaviour
{
    public SimplePool mSimplePool;

    public virtual void BecomeActive()
    {
        gameObject.SetActive(true);
    }

    public virtual void BecomeDisactive()
    {
        mSimplePool.Recycle(this);
    }
}
