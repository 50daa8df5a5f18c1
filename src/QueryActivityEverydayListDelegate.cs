/*
 * Void delegate type whose handlers receive a QueryActivityEverydayInfoResp argument.
 */
using UnityEngine;

public delegate void QueryActivityEverydayListDelegate(QueryActivityEverydayInfoResp resp);
