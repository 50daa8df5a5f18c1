/*
 * Void delegate type whose handlers receive a FightEndInfoResp argument.
 */
using UnityEngine;

public delegate void FriendFightEndInfoDelegate(FightEndInfoResp resp);
