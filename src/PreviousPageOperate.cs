/*
 * Values are set explicitly from 0 to 3; nothing is 0, so a default PreviousPageOperate means
 * nothing.
 */
using UnityEngine;

public enum PreviousPageOperate
{
    nothing = 0,
    nextPage = 1,
    prePage = 2,
    currentPage = 3,
}
