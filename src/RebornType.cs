/*
 * Values start at 1, so a default RebornType, which is 0, matches no named member.
 */
using UnityEngine;

public enum RebornType
{
    Coin = 1,
    RebornCard = 2,
}
