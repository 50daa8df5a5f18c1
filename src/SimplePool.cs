using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pool of copies of one PoolElement prefab, kept under this transform while unused. Spawn
/// reuses a returned element or makes a new copy; the element comes back by BecomeDisactive.
/// </summary>
public class SimplePool : MonoBehaviour
{
    public PoolElement mPrefab;

    private List<PoolElement> mFree = new List<PoolElement>();

    public PoolElement Spawn()
    {
        PoolElement element;
        if (mFree.Count > 0)
        {
            element = mFree[mFree.Count - 1];
            mFree.RemoveAt(mFree.Count - 1);
        }
        else
        {
            element = Instantiate(mPrefab) as PoolElement;
            element.mSimplePool = this;
        }
        return element;
    }

    public void Recycle(PoolElement element)
    {
        if (!mFree.Contains(element))
        {
            mFree.Add(element);
        }
    }
}
