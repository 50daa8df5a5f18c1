/*
 * Void delegate type whose handlers receive a QueryActivityTimeLimitInfoResp argument.
 */
using UnityEngine;

public delegate void QueryActivityTimeLimitInfoDelegate(QueryActivityTimeLimitInfoResp resp);
