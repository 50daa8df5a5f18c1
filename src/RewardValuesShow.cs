/*
 * Holds the reward value widgets that SelfRankShow fills in by index.
 */
using UnityEngine;

public class RewardValuesShow : MonoBehaviour
{
    public RewardNameAndValue[] mValues;

    void OnDestroy()
    {
        mValues = null;
    }
}
