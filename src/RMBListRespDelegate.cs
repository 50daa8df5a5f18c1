/*
 * Void delegate type whose handlers receive a QueryInfiniteItemResp argument.
 */
using UnityEngine;

public delegate void RMBListRespDelegate(QueryInfiniteItemResp resp);
