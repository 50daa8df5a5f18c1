/*
 * Void delegate type whose handlers receive an ActivityAwardResp argument.
 */
using UnityEngine;

public delegate void InviteRewardDelegate(ActivityAwardResp resp);
