/*
 * Void delegate type whose handlers receive a QueryInviteInfoResp argument.
 */
using UnityEngine;

public delegate void InviteInfoDelegate(QueryInviteInfoResp resp);
