/*
 * Void delegate type whose handlers receive a FriendRequestQueryResp argument.
 */
using UnityEngine;

public delegate void FriendRequestListDelegate(FriendRequestQueryResp resp);
